/*
 * Declares two exception types derived from TmException. Each offers the usual parameterless,
 * message and message-plus-inner constructors, and each constructor forwards straight to the base
 * without adding state.
 */
using System;

namespace Agilent.TMFramework.ComponentModel.Exceptions
{
    public class InvalidComparisonTypeException : TmException
    {
        public InvalidComparisonTypeException() : base() {
        }

        public InvalidComparisonTypeException(string message) : base(message) {
		}

        public InvalidComparisonTypeException(string message, Exception inner) : base(message, inner) {
		}
	}

	public class InvalidResultTypeException : TmException
	{
		public InvalidResultTypeException() : base() {
		}

		public InvalidResultTypeException(string message) : base(message) {
		}

		public InvalidResultTypeException(string message, Exception inner) : base(message, inner) {
		}
	}
}
