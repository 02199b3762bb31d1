/*
 * An exception that carries an integer error code alongside its message and inner exception; the
 * code can be set at construction or later.
 */
using System;

namespace EvviMex.OfficeTools.Office
{
    public class MSOfficeException : Exception
    {
        private int _ErrorCode;
        public MSOfficeException() { }
        public MSOfficeException(string message) : base(message) { }
        public MSOfficeException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Only this constructor sets the code; the others leave it at zero unless ErrorCode is
        /// assigned afterwards.
        /// </summary>
        public MSOfficeException(string message, Exception innerException, int errorCode) : base(message, innerException)
        {
            _ErrorCode = errorCode;
        }
        public int ErrorCode { get => _ErrorCode; set => _ErrorCode = value; }
    }
}
