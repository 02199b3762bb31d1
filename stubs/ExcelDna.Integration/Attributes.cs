// Stand-in for Excel-DNA's integration library (ExcelDna.Integration): the attributes that
// describe a worksheet function and its arguments to Excel.
using System;

namespace ExcelDna.Integration
{
    /// <summary>Marks a public static method as an Excel worksheet function.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ExcelFunctionAttribute : Attribute
    {
        public string Name;
        public string Description;
        public string Category;
        public bool IsMacroType;

        public ExcelFunctionAttribute()
        {
        }

        public ExcelFunctionAttribute(string description)
        {
            Description = description;
        }
    }

    /// <summary>Describes an argument of an Excel worksheet function.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class ExcelArgumentAttribute : Attribute
    {
        public string Name;
        public string Description;

        public ExcelArgumentAttribute()
        {
        }

        public ExcelArgumentAttribute(string description)
        {
            Description = description;
        }
    }
}
