/*
 * Marks a method, at most once and without passing to overriding methods, with three optional
 * strings: a function name, a description and remarks. The properties are plain get/set pairs, so
 * they are set as named arguments where the attribute is applied and stay null when omitted.
 */
using System;

namespace EvviMex
{
    [AttributeUsage(validOn: AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class CodeParserAttribute : System.Attribute
    {
        public CodeParserAttribute()
        {

        }

        private string _functionName;
        public string FunctionName
        {
            get
            {
                return _functionName;
            }
            set
            {
                _functionName = value;
            }
        }
        private string _description;
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        private string _remarks;
        public string Remarks
        {
            get
            {
                return _remarks;
            }
            set
            {
                _remarks = value;
            }
        }
    }

}
