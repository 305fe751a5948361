using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.SqlServerCompact;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Migrations;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Storages
{
    /// <summary>
    /// Класс-контекст для доступа к БД плагина.
    /// </summary>
    [DbConfigurationType(typeof(DBContextConfig))]
    internal class PluginDbContext : DbContext
    {
        /// <summary>
        /// SQL Server Compact options: size cap 2048 MB, lock wait 300000 ms (5 minutes), flush to
        /// disk every 1 second.
        /// </summary>
        private const string ConnectionStringFormat =
            "Persist Security Info = False; " +
            "Data Source = {0}; " +
            "File Mode = 'Read Write'; " +
            "Max Database Size = 2048; " +
            "SSCE:Default Lock Timeout=300000; " +
            "Flush interval = 1";

        /// <summary>
        /// Путь к каталогу, в котором хранит файлы плагин.
        /// </summary>
        private static string? _storageFolderPath;

        /// <summary>
        /// Строка подключения.
        /// </summary>
        private static string ConnectionString => 
            string.Format(ConnectionStringFormat, DatabaseFileFullPath);
        
        /// <summary>
        /// Полный путь к файлу транзакций.
        /// </summary>
        private static string DatabaseFileFullPath => Path.Combine(StorageFolderPath, DbFileName);
        
        /// <summary>
        /// Путь к каталогу, в котором хранит файлы плагин.
        /// </summary>
        private static string StorageFolderPath
        {
            // The path is cached, but the directory is recreated on every access, so deleting it
            // at runtime is tolerated.
            get
            {
                if (string.IsNullOrEmpty(_storageFolderPath))
                {
                    _storageFolderPath = Path.Combine(RootFolderName, SubFolderName);
                }

                Directory.CreateDirectory(_storageFolderPath);
                return _storageFolderPath;
            }
        }
        
        /// <summary>
        /// Имя подкаталога в котором будет хранить файлы плагин.
        /// Является именем сборки, в которой находится класс-контекст.
        /// </summary>
        private static string SubFolderName => typeof(PluginDbContext).Assembly.GetName().Name;
        
        /// <summary>
        /// Имя файла базы данных.
        /// </summary>
        private static string DbFileName => string.Concat(Assembly.GetExecutingAssembly().GetName().Name, ".sdf");
        
        /// <summary>
        /// Имя корневого каталога хранения файлов плагина, предоставляемого через API.
        /// </summary>
        private static string RootFolderName => PluginContext.Integration.GetDataStorageDirectoryPath();

        /// <summary>
        /// Folder and file both take this assembly's name, e.g. for assembly X the file is
        /// &lt;root&gt;\X\X.sdf.
        /// </summary>
        public DbSet<Receipt> Receipts { get; set; }

        /// <summary>
        /// Конструктор. 
        /// </summary>
        public PluginDbContext() : base(ConnectionString)
        {
            // Runs on every construction; each Storage call builds a new context, so migrations
            // are checked before each query.
            Database.SetInitializer(
                new MigrateDatabaseToLatestVersion<PluginDbContext, Configuration>());
            Database.CreateIfNotExists();
        }
    }
    
    /// <summary>
    /// Referenced by the DbConfigurationType attribute; maps the SQL Server Compact 4.0 invariant
    /// name to its EF provider.
    /// </summary>
    internal class DBContextConfig : DbConfiguration
    {
        public DBContextConfig()
        {
            SetProviderServices("System.Data.SqlServerCe.4.0", SqlCeProviderServices.Instance);
        }
    }
    
    /// <summary>
    /// A receipt stays keyed by the order it was issued for; MappedOrderId links it to a newer
    /// order id.
    /// </summary>
    internal class Receipt
    {
        [Key]
        public int Id { get; set; }
        
        [JsonProperty("OrderId")]
        public Guid OrderId { get; set; }
        
        [JsonProperty("MappedOrderId")] 
        public Guid? MappedOrderId { get; set; }

        [JsonProperty("chequeTaskId")] 
        public string? ChequeTaskId { get; set; }

        [JsonProperty("OrderNumber")] 
        public bool Invoice { get; set; }

        [JsonProperty("CustomerDetailsInfo")] 
        public string? CustomerDetailsInfo { get; set; }

        /// <summary>
        /// Конструктор. 
        /// </summary>
        public Receipt()
        {
        }

        /// <summary>
        /// Конструктор. 
        /// </summary>
        [JsonConstructor]
        public Receipt(Guid orderId, string? transactionId, bool invoice, string? customerDetailsInfo)
        {
            OrderId = orderId;
            ChequeTaskId = transactionId;
            Invoice = invoice;
            CustomerDetailsInfo = customerDetailsInfo;

            // A new receipt is never mapped; the link is only set through MapPastOrderIdToCurrent.
            MappedOrderId = null;
        }

        /// <summary>
        /// Возвращает новый экземпляр класса <see cref="Receipt" />.
        /// </summary>
        public static Receipt Create(Guid orderId, string? transactionId, bool invoice, string? customerDetailsInfo)
        {
            return new Receipt(orderId, transactionId, invoice, customerDetailsInfo);
        }

        internal void MapPastOrderIdToCurrent(Guid orderId)
        {
            MappedOrderId = orderId;
        }
    }
}
