/*
 * Declares an exception subclass that adds no members, only constructors that pass an optional
 * message and inner exception to Exception.
 */
using System;

namespace Telvedor.GuiComponents.Common
{
	public class StyleSettingsException : Exception
	{
		#region Constructors and Destructors

		public StyleSettingsException(string message, Exception inner) : base(message, inner) { }
		public StyleSettingsException(string message) : base(message) { }
		public StyleSettingsException() { }

		#endregion

	}
}
