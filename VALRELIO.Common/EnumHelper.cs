using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace VALRELIO.Common
{
    public static class EnumHelper
    {
        /// <summary>
        /// Returns the Description of a Enum Constant from its generic denominator
        /// ex. string description = EnumHelper.GetDescription<Fruit>(Fruit.Banana);
        /// </summary>
        public static string GetDescription<T>(T value)
        {
            // Throws if the member has no DescriptionAttribute or T is not a type with that member
            // name; there is no fallback as in the overload below.
            return
                ((DescriptionAttribute[])typeof(T).GetMember(value.ToString())[0].
                    GetCustomAttributes(typeof(DescriptionAttribute), false))[0].Description;
        }
        /// <summary>
        /// Returns the Description of a Enum Constant from its runtime value.
        /// ex. string description = EnumHelper.GetDescription(Fruit.Banana);
        /// </summary>
        public static string GetDescription(this Enum enumObj)
        {
            // Combined flag values have no single field, so GetField returns null and this throws.
            object[] attribArray = enumObj.GetType().GetField(enumObj.ToString()).GetCustomAttributes(false);

            if (attribArray.Length == 0)
            {
                return enumObj.ToString();
            }
            // Only the first attribute is checked; if it is not a DescriptionAttribute, attrib is
            // null and the next line throws.
            DescriptionAttribute attrib = attribArray[0] as DescriptionAttribute;
            return attrib.Description;
        }
    }
}
