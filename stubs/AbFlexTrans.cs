// Stand-in for the maker's AbFlexTrans translation library: a language is a set of entries kept
// in a .lang file as JSON, and FillInstance fills an object's texts from the current language.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace AbFlexTrans
{
    public class LanguageInfo
    {
        public string LanguageId { get; set; }

        public string LanguageCultureName { get; set; }

        public Dictionary<string, string> Entries { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// The text stored under the key, or null when there is none.
        /// </summary>
        public string GetEntry( string key )
        {
            string text;
            return Entries.TryGetValue( key, out text ) ? text : null;
        }
    }


    public static class AbFlexTrans
    {
        public static LanguageInfo LoadFromFile( string path )
        {
            return JsonConvert.DeserializeObject<LanguageInfo>( File.ReadAllText( path ) );
        }

        public static void WriteToFile( LanguageInfo languageInfo, string path )
        {
            File.WriteAllText( path, JsonConvert.SerializeObject( languageInfo, Formatting.Indented ) );
        }
    }


    [AttributeUsage( AttributeTargets.Property )]
    public class GermanAttribute : Attribute
    {
        public GermanAttribute( string value )
        {
            Value = value;
        }

        public string Value { get; }
    }


    public static class LanguageFactory
    {
        /// <summary>
        /// The language that FillInstance reads.
        /// </summary>
        public static LanguageInfo CurrentLanguage { get; set; }

        /// <summary>
        /// Sets each settable string property to the current language's entry named by keyPrefix
        /// and the property name; without such an entry, to the property's DefaultValue.
        /// </summary>
        public static void FillInstance( Type type, object instance, string keyPrefix )
        {
            foreach (PropertyInfo property in type.GetProperties( BindingFlags.Instance | BindingFlags.Public ))
            {
                if (property.PropertyType != typeof( string ) || !property.CanWrite)
                {
                    continue;
                }

                string text = CurrentLanguage?.GetEntry( keyPrefix + property.Name );
                if (string.IsNullOrEmpty( text ))
                {
                    var defaultValue = (DefaultValueAttribute)Attribute.GetCustomAttribute( property, typeof( DefaultValueAttribute ) );
                    text = defaultValue?.Value as string;
                }

                property.SetValue( instance, text, null );
            }
        }
    }
}
