namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан с помощью StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, отредактируйте файл ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Language() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources.Language", typeof(Language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Последовательность AD пуста.
        /// </summary>
        internal static string AdSequenceIsEmpty {
            get {
                return ResourceManager.GetString("AdSequenceIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Последовательность AD не найдена.
        /// </summary>
        internal static string AdvertisementSequenceNotFound {
            get {
                return ResourceManager.GetString("AdvertisementSequenceNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно закрыть документ продажи без пунктов. Пожалуйста, удалите оплату, закройте заказ, пробейте его в фискальный регистратор и возьмите напечатанный чек..
        /// </summary>
        internal static string CannotCloseSalesDocumentWithoutItems {
            get {
                return ResourceManager.GetString("CannotCloseSalesDocumentWithoutItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка выполнения команды z-отчета. Невозможно выполнить z-отчет в режиме тестирования..
        /// </summary>
        internal static string CannotExecuteZReportInTestingMode {
            get {
                return ResourceManager.GetString("CannotExecuteZReportInTestingMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Карта.
        /// </summary>
        internal static string Card {
            get {
                return ResourceManager.GetString("Card", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция с картой принята.
        /// </summary>
        internal static string CardOperationAccepted {
            get {
                return ResourceManager.GetString("CardOperationAccepted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция карты отклонена.
        /// </summary>
        internal static string CardOperationDenied {
            get {
                return ResourceManager.GetString("CardOperationDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполняется операция с картой.
        /// </summary>
        internal static string CardOperationInProcess {
            get {
                return ResourceManager.GetString("CardOperationInProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Наличные.
        /// </summary>
        internal static string Cash {
            get {
                return ResourceManager.GetString("Cash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнить команду невозможно..
        /// </summary>
        internal static string CommandIsNotAllowed {
            get {
                return ResourceManager.GetString("CommandIsNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка связи..
        /// </summary>
        internal static string CommunicationError {
            get {
                return ResourceManager.GetString("CommunicationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интерфейс подключения.
        /// </summary>
        internal static string ConnectionInterface {
            get {
                return ResourceManager.GetString("ConnectionInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка в данных команды FTGETPRN..
        /// </summary>
        internal static string DataErrorForCommandFTGETPRN {
            get {
                return ResourceManager.GetString("DataErrorForCommandFTGETPRN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные по введенному интервалу(Z отчетам или номерам документов).
        /// </summary>
        internal static string DataForEnteredInterval {
            get {
                return ResourceManager.GetString("DataForEnteredInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возврат депозита.
        /// </summary>
        internal static string DepositRefund {
            get {
                return ResourceManager.GetString("DepositRefund", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лицензия разработчика не поддерживается. Для использования фискального принтера необходимо активировать производственную лицензию..
        /// </summary>
        internal static string DeveloperLicenseIsNotSupported {
            get {
                return ResourceManager.GetString("DeveloperLicenseIsNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скидка.
        /// </summary>
        internal static string Discount {
            get {
                return ResourceManager.GetString("Discount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный номер клиента. При включенной постоянной скидке необходимо указать чётный номер клиента..
        /// </summary>
        internal static string Ekasa_InvalidCustomerNumber {
            get {
                return ResourceManager.GetString("Ekasa:InvalidCustomerNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена отправки документов из очереди на контрольном ленте..
        /// </summary>
        internal static string EkasaCancellingOfflineQueueSending {
            get {
                return ResourceManager.GetString("EkasaCancellingOfflineQueueSending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно создать чек по заказу с выданным ваучером.
        /// </summary>
        internal static string EkasaCannotApplyExchangeVoucher {
            get {
                return ResourceManager.GetString("EkasaCannotApplyExchangeVoucher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ожидайте завершения передачи данных в режиме офлайн и повторите попытку позже..
        /// </summary>
        internal static string EkasaFiskalProIsBusy {
            get {
                return ResourceManager.GetString("EkasaFiskalProIsBusy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Наименование позиции чека не может быть пустым.
        /// </summary>
        internal static string EkasaInvalidItemText {
            get {
                return ResourceManager.GetString("EkasaInvalidItemText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Присланный reference number не соответствует reference number данного документа. Свяжитесь с технической поддержкой..
        /// </summary>
        internal static string EkasaInvalidReferenceNumber {
            get {
                return ResourceManager.GetString("EkasaInvalidReferenceNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Локация не установлена, установите её для корректной работы..
        /// </summary>
        internal static string EkasaLocationIsNotSet {
            get {
                return ResourceManager.GetString("EkasaLocationIsNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На чеке превышен лимит в 200 позиций..
        /// </summary>
        internal static string EkasaTooManyItemsOnDocument {
            get {
                return ResourceManager.GetString("EkasaTooManyItemsOnDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестная ошибка. Обратитесь в техническую поддержку..
        /// </summary>
        internal static string EkasaUnexpectedError {
            get {
                return ResourceManager.GetString("EkasaUnexpectedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры документа содержат недопустимы данные (не совпадает ID документа, переплата и т.п.).
        /// </summary>
        internal static string EkasIInvalidReturnID {
            get {
                return ResourceManager.GetString("EkasIInvalidReturnID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чек (переплаты чека).
        /// </summary>
        internal static string EkasIInvalidSalesSlipParameter {
            get {
                return ResourceManager.GetString("EkasIInvalidSalesSlipParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно напечатать документ, касса заблокирована другим неправильным документом e-Kasa PRO. Сообщите об этой ошибке в службу технической поддержки Talrodex..
        /// </summary>
        internal static string EkasIisBlockedByAnotherWrongDocument {
            get {
                return ResourceManager.GetString("EkasIisBlockedByAnotherWrongDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно напечатать документ, касса заблокирована неправильным документом e-Kasa PRO. Сообщите об этой ошибке в службу технической поддержки Talrodex..
        /// </summary>
        internal static string EkasIisBlockedByWrongDocument {
            get {
                return ResourceManager.GetString("EkasIisBlockedByWrongDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отменить фискализацию.
        /// </summary>
        internal static string ErrorOfFiscalisation {
            get {
                return ResourceManager.GetString("ErrorOfFiscalisation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка во входных параметрах..
        /// </summary>
        internal static string ErrorOfInputParameters {
            get {
                return ResourceManager.GetString("ErrorOfInputParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка во время исполнения команды мастер-сброса..
        /// </summary>
        internal static string ErrorOfMasterResetCommand {
            get {
                return ResourceManager.GetString("ErrorOfMasterResetCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Устанавливаемое в ККТ значение времени слишком сильно отличается от текущего системного времени. Для установки времени в ККТ необходимо предоставить возможность разорвать TCP-соединение с сервером данной ККТ..
        /// </summary>
        internal static string ErrorSettingTime {
            get {
                return ResourceManager.GetString("ErrorSettingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фискальная ошибка..
        /// </summary>
        internal static string FiscalError {
            get {
                return ResourceManager.GetString("FiscalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка или отказ ЭКЛЗ..
        /// </summary>
        internal static string FMErrorOrFailed {
            get {
                return ResourceManager.GetString("FMErrorOrFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Наценка.
        /// </summary>
        internal static string Increase {
            get {
                return ResourceManager.GetString("Increase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ID интегратора.
        /// </summary>
        internal static string IntegratorID {
            get {
                return ResourceManager.GetString("IntegratorID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимый документ..
        /// </summary>
        internal static string InvalidDocument {
            get {
                return ResourceManager.GetString("InvalidDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для поля количество должно быть больше 0.
        /// </summary>
        internal static string InvalidNumberOfCharacters {
            get {
                return ResourceManager.GetString("InvalidNumberOfCharacters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимая или отсутствует сумма документа..
        /// </summary>
        internal static string InvalidOrAbsentDocumentAmount {
            get {
                return ResourceManager.GetString("InvalidOrAbsentDocumentAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимый ПИН-код для операции возврата на карту..
        /// </summary>
        internal static string InvalidPINForReturnToCard {
            get {
                return ResourceManager.GetString("InvalidPINForReturnToCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимый индекс НДС\0\1\2\3; 4 – без НДС\;5 – нулевой НДС\ выбрана не та таблица ставок НДС..
        /// </summary>
        internal static string InvalidVATIndex {
            get {
                return ResourceManager.GetString("InvalidVATIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IP-адрес.
        /// </summary>
        internal static string IpAddress {
            get {
                return ResourceManager.GetString("IpAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IP порт.
        /// </summary>
        internal static string IpPort {
            get {
                return ResourceManager.GetString("IpPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст ошибки.
        /// </summary>
        internal static string IsNullOrEmpty {
            get {
                return ResourceManager.GetString("IsNullOrEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Применение скидки к продукту невозможно. У продукта уже есть более высокая скидка, чем та, к которой вы пытаетесь добавить новую.
        /// </summary>
        internal static string ItemDiscountError {
            get {
                return ResourceManager.GetString("ItemDiscountError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Последний документ аннулирован..
        /// </summary>
        internal static string LastDocumentCancelled {
            get {
                return ResourceManager.GetString("LastDocumentCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Список VCOM портов.
        /// </summary>
        internal static string ListComPort {
            get {
                return ResourceManager.GetString("ListComPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо сделать Z-отчет за предыдущую смену..
        /// </summary>
        internal static string NecessaryToMakeZReport {
            get {
                return ResourceManager.GetString("NecessaryToMakeZReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо открыть день..
        /// </summary>
        internal static string NecessaryToOpenDay {
            get {
                return ResourceManager.GetString("NecessaryToOpenDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение Ок.
        /// </summary>
        internal static string OkMessage {
            get {
                return ResourceManager.GetString("OkMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Z-отчет за день сделан..
        /// </summary>
        internal static string OnlyOneZReportPerDay {
            get {
                return ResourceManager.GetString("OnlyOneZReportPerDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка бумаги.
        /// </summary>
        internal static string PaperError {
            get {
                return ResourceManager.GetString("PaperError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет бумаги..
        /// </summary>
        internal static string PaperOut {
            get {
                return ResourceManager.GetString("PaperOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка оплаты.
        /// </summary>
        internal static string PaymentError {
            get {
                return ResourceManager.GetString("PaymentError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Плагин не запущен..
        /// </summary>
        internal static string PluginFailedToStart {
            get {
                return ResourceManager.GetString("PluginFailedToStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Плагин успешно запущен.
        /// </summary>
        internal static string PluginStartedSuccessfully {
            get {
                return ResourceManager.GetString("PluginStartedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Печать копии чека.
        /// </summary>
        internal static string PrintReceiptCopy {
            get {
                return ResourceManager.GetString("PrintReceiptCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Товар.
        /// </summary>
        internal static string ProductInvoiceName {
            get {
                return ResourceManager.GetString("ProductInvoiceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Reference.
        /// </summary>
        internal static string Reference {
            get {
                return ResourceManager.GetString("Reference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Во входящей лицензии не содержится поддержки фискализации чеков. Для установления лицензии обратитесь в техническую поддержку.
        /// </summary>
        internal static string RoundingLicenseError {
            get {
                return ResourceManager.GetString("RoundingLicenseError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует количество товара..
        /// </summary>
        internal static string SaleAmountMissing {
            get {
                return ResourceManager.GetString("SaleAmountMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует цена продукта..
        /// </summary>
        internal static string SalePriceMissing {
            get {
                return ResourceManager.GetString("SalePriceMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует сумма..
        /// </summary>
        internal static string SaleSumMissing {
            get {
                return ResourceManager.GetString("SaleSumMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует индекс НДС..
        /// </summary>
        internal static string SaleTaxIdMissing {
            get {
                return ResourceManager.GetString("SaleTaxIdMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметр обязателен для заполнения: {0}.
        /// </summary>
        internal static string TheParameterIsMandatory {
            get {
                return ResourceManager.GetString("TheParameterIsMandatory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Рекламная кампания отсутствует..
        /// </summary>
        internal static string ThereIsNoAdvertisingCampaign {
            get {
                return ResourceManager.GetString("ThereIsNoAdvertisingCampaign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время установлено..
        /// </summary>
        internal static string TimeHasBeenSet {
            get {
                return ResourceManager.GetString("TimeHasBeenSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ваучер.
        /// </summary>
        internal static string Voucher {
            get {
                return ResourceManager.GetString("Voucher", resourceCulture);
            }
        }
    }
}
