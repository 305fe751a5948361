/*
 * Builds the list of supported query commands from every QueryInfoType value except QueryInfo,
 * pairing each enum name with a localized title. The title is looked up under that same name in
 * the Language resources.
 */
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project
{
    internal sealed class QueryInfoManager : IQueryInfoManager
    {
        private readonly ILog _log;

        public QueryInfoManager(IPluginContextWrapper pluginContextWrapper)
        {
            _log = pluginContextWrapper.Log;
        }
        
        public QueryInfoResult GetQueryInfoResult()
        {
            PluginLog.StartMethod(_log);
            var supportedCommands = new List<SupportedCommand>();
            foreach (QueryInfoType value in Enum.GetValues(typeof(QueryInfoType)))
            {
                // QueryInfo itself is excluded from the list it produces.
                if (value == QueryInfoType.QueryInfo)
                {
                    continue;
                }

                // The lookup uses the resource manager's current UI culture. A value with no
                // resource string throws instead of being skipped, so adding an enum member
                // requires a resource with the same name.
                var resource = Language.ResourceManager.GetString(value.ToString())
                               ?? throw new InvalidOperationException($"Resource for {value} not found");

                supportedCommands.Add(new SupportedCommand(value.ToString(), resource));
            }

            var queryInfoResult = new QueryInfoResult
            {
                SupportedCommands = supportedCommands,
            };
            
            PluginLog.FinishMethod(_log, "queryInfoResult", queryInfoResult);
            return queryInfoResult;
        }
    }
}
