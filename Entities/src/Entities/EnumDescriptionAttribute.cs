/*
 * An attribute that holds one description string, set by its constructor and still writable
 * afterward through the property.
 */
using System;

namespace Entities
{
    public class EnumDescriptionAttribute : Attribute
    {
        public EnumDescriptionAttribute(string description)
        {
            Description = description;
        }

        public string Description
        {
            get; set;
        }
    }
}
