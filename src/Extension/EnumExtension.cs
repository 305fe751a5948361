using System;
using System.Runtime.Serialization;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension
{
    internal static class EnumExtension
    {
        /// <summary>
        /// Returns the value of the `EnumMember` attribute applied to an `Enum` member,
        /// or the member name if there is none.
        /// </summary>
        public static string GetEnumMemberValue(this Enum value)
        {
            // For a combination of flags or an undefined value, ToString names no single member.
            // GetMember then finds nothing and the plain ToString text is returned.
            var memberInfo = value.GetType().GetMember(value.ToString());
            if (memberInfo.Length > 0)
            {
                var attributes = memberInfo[0].GetCustomAttributes(typeof(EnumMemberAttribute), false);
                if (attributes.Length > 0)
                {
                    return ((EnumMemberAttribute)attributes[0]).Value;
                }
            }

            return value.ToString();
        }
    }
}
