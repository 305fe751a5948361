/*
 * Holds the executing assembly's name, used as the plugin name in messages.
 */
using System.Reflection;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project
{
    internal class GlobalConst
    {
        internal static readonly string NamePlugin = Assembly.GetExecutingAssembly().GetName().Name;
    }
}
