/*
 * Adds extension methods on ILog that prefix each message with the caller's file name, line and
 * member name, filled in by the caller-info attributes, and then send it to Info, Warn or Error.
 * Optional data objects are appended as indented JSON written by Newtonsoft. StartMethod and
 * FinishMethod also tag the message with Start or Finish and the data's runtime type.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension
{
    internal static class PluginLog
    {
        private const string StartFunction = "Start";
        private const string FinishFunction = "Finish";

        /// <summary>
        /// These settings are shared by every call. Ignoring reference loops skips properties that
        /// point back to an object already being written, so cyclic object graphs are logged
        /// instead of throwing, and enums are written by name.
        /// </summary>
        private static readonly JsonSerializerSettings _jsonSerializerSettings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Formatting = Formatting.Indented,
            Converters = new List<JsonConverter>{ new StringEnumConverter() }
        };

        /// <summary>
        /// Callers pass only text and data. Supplying functionName, lineNumber or filename
        /// explicitly replaces the caller information in the prefix.
        /// </summary>
        public static void StartMethod(
            this ILog log,
            string text = "",
            object data = null,
            [CallerMemberName] string functionName = "",
            [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = "")
        {
            LogMessage(
                BaseMessage(functionName, lineNumber, filename),
                Message(StartFunction, text, data),
                log.Info
            );
        }

        public static void FinishMethod(
            this ILog log,
            string text = "",
            object data = null,
            [CallerMemberName] string functionName = "",
            [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = "")
        {
            LogMessage(
                BaseMessage(functionName, lineNumber, filename),
                Message(FinishFunction, text, data),
                log.Info
            );
        }

        public static void DebugInfo(
            this ILog log,
            string text = "",
            object data = null,
            [CallerMemberName] string functionName = "",
            [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = "")
        {
            // The content is the text, a colon, then the serialized data on new lines. When data
            // is null, nothing follows the colon.
            LogMessage(
                BaseMessage(functionName, lineNumber, filename),
                $"{text}:{Serialize(data)}",
                log.Info
            );
        }

        public static void DebugWarn(
            this ILog log,
            string text = "",
            object data = null,
            [CallerMemberName] string functionName = "",
            [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = "")
        {
            LogMessage(
                BaseMessage(functionName, lineNumber, filename),
                $"{text}:{Serialize(data)}",
                log.Warn
            );
        }

        public static void DebugError(
            this ILog log,
            string text,
            Exception ex,
            [CallerMemberName]string functionName = "",
            [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = "")
        {
            // The message holds the exception message, the inner exception message (an empty line
            // when there is none) and the stack trace, logged at Error level.
            LogMessage(
                BaseMessage(functionName, lineNumber, filename),
                $"{text}: ERROR: {ex.Message}{Environment.NewLine}{ex.InnerException?.Message}{Environment.NewLine} StackTrace: {ex?.StackTrace}",
                log.Error
            );
        }

        /// <summary>
        /// A call with a string and an Exception binds to the overload above. Any other data object
        /// lands here and is serialized after the text.
        /// </summary>
        public static void DebugError(
            this ILog log,
            string errorText = "",
            object data = null,
            [CallerMemberName] string functionName = "",
            [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = "")
        {
            LogMessage(
                BaseMessage(functionName, lineNumber, filename),
                $"{errorText}: ERROR: {errorText}:{Serialize(data)}",
                log.Error
            );
        }

        private static string Serialize(object data)
        {
            // The leading newline puts the JSON block on its own lines below the prefix.
            if (data == null)
                return string.Empty;

            return "\n" + JsonConvert.SerializeObject(data, _jsonSerializerSettings);
        }

        private static void LogMessage(string baseMessage, string content, Action<string> logMethod)
        {
            logMethod?.Invoke($"{baseMessage} :: {content}");
        }


        private static string BaseMessage(
            string functionName,
            long lineNumber,
            string filename)
        {
            return $"(File: {Path.GetFileName(filename)}, line {lineNumber}), Function:: {functionName}";
        }

        /// <summary>
        /// For example, StartMethod("Printing", order) gives "Start:: Printing: &lt;full type
        /// name&gt; is:" followed by the JSON. Without data it gives "Start:: Printing: ".
        /// </summary>
        private static string Message(string function, string text, object data)
        {
            var typeData = string.Empty;
            if (data != null)
            {
                typeData = $"{data.GetType()} is:{Serialize(data)}";
            }

            return $"{function}:: {text}: {typeData}";
        }
    }
}
