/*
 * Builds an object from pipe-separated Name:value pairs by setting the public properties whose
 * names match, through reflection.
 */
using System;
using System.Linq;
using System.Reflection;

namespace MelnoVio.ViewModels
{
    public class PipeConvert
    {
        public static T Deserialize<T>(string str)
        {
            string[] props = str.Split('|');
            T outp = Activator.CreateInstance<T>();
            foreach (string prop in props)
            {
                string[] values = prop.Split(':');
                // The value is everything after the first colon, joined back together, so
                // "Expire:12:30" gives "12:30".
                var outputs = new[] { values[0], values.Skip(1).Aggregate((s1, s2) => s1 + (!string.IsNullOrEmpty(s1) ? ":" : "") + s2) };
                var typeProp = outp.GetType().GetProperty(outputs[0]);
                // A name that matches no property is skipped. An empty value falls back to the
                // property type's default as text, such as "0" for int.
                typeProp?.SetValue(outp, Convert.ChangeType((string.IsNullOrEmpty(outputs[1]) ? typeProp.PropertyType.GetDefault()?.ToString() : outputs[1]), typeProp.PropertyType));
            }

            return outp;
        }
    }
}

namespace MelnoVio.ViewModels
{
    public static class TypeExtensions
    {
        /// <summary>
        /// A value type's default instance, else null.
        /// </summary>
        public static object GetDefault(this Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }
}
