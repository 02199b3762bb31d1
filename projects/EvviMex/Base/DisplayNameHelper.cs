/*
 * Finds a readable label for a property. The object and Type overloads narrow the input down to a
 * PropertyInfo. The PropertyInfo overload then tries three sources in order: a
 * DisplayNameAttribute on the property itself, then one on the same-named property of the class
 * given by the declaring type's MetadataTypeAttribute, and finally the bare property name. A null
 * object or an unknown property name gives null instead of a label.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;


namespace EvviMex.Base
{
    /// <summary>
    /// to provide the display name stored in a DisplayNameAttribute.
    /// </summary>
    public class DisplayNameHelper
    {
        public string GetDisplayName(object obj, string propertyName)
        {
            if (obj == null)
                return null;

            // GetType returns the runtime type, so properties declared on a derived class are
            // found even when obj is typed as a base class.
            return GetDisplayName(obj.GetType(), propertyName);
        }

        public string GetDisplayName(Type type, string propertyName)
        {
            PropertyInfo property = type.GetProperty(propertyName);
            if (property == null)
                return null;

            return GetDisplayName(property);
        }

        public string GetDisplayName(PropertyInfo property)
        {
            string name = GetAttributeDisplayName(property);
            // An empty DisplayName counts as missing, so the lookup moves on to the metadata
            // class.
            if (!string.IsNullOrEmpty(name))
                return name;


            name = GetMetaDisplayName(property);
            if (!string.IsNullOrEmpty(name))
                return name;

            // Without either attribute, a property named FirstName is labelled "FirstName".
            return property.Name.ToString();
        }

        /// <summary>
        /// Normal Get DisplayName (take [DisplayName("name")] as name
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            object[] attributes = property.GetCustomAttributes(typeof(DisplayNameAttribute), true);
            if (attributes.Length == 0)
                return null;

            // Only the first attribute found is used.
            return (attributes[0] as DisplayNameAttribute).DisplayName;
        }


        private string GetMetaDisplayName(PropertyInfo property)
        {
            // The metadata attribute is looked up on the class that declares the property, so an
            // inherited property is resolved against its base class's metadata.
            object[] attributes = property.DeclaringType.GetCustomAttributes(typeof(MetadataTypeAttribute), true);
            if (attributes.Length == 0)
                return null;

            MetadataTypeAttribute metaAttribute = (attributes[0] as MetadataTypeAttribute);

            // The metadata property is matched by name alone.
            PropertyInfo metaProperty = metaAttribute.MetadataClassType.GetProperty(property.Name);
            if (metaProperty == null)
                return null;

            return GetAttributeDisplayName(metaProperty);
        }
    }
}
