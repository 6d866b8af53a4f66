/*
 * Defines serializable exception types: a general Exception, a ModuleLoadException, and a
 * ModuleLoadExceptionHandlerException that also keeps a second exception raised after the primary
 * one. The last type holds that second exception in NestedException. It writes it to serialization
 * data under the key its deserializing constructor reads back, and it prints both exceptions in
 * its ToString.
 */
using System;


namespace CrtImplementationDetails
{
	[Serializable]
	internal class Exception : global::System.Exception
	{
		/// <summary>
		/// The protected constructor rebuilds the exception from serialization data and is reached
		/// only through deserialization.
		/// </summary>
		protected Exception( global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context ) : base( info, context ) {}
		public Exception( string message, global::System.Exception innerException ) : base( message, innerException ) {}
		public Exception( string message ) : base( message ) {}
	}

	[Serializable]
	internal class ModuleLoadException : global::System.Exception
	{
		/// <summary>
		/// Public message text for the case where a second exception follows the primary load
		/// failure. No code in this file reads it.
		/// </summary>
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

		protected ModuleLoadException( global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context ) : base( info, context ) {}
		public ModuleLoadException( string message, global::System.Exception innerException ) : base( message, innerException ) {}
		public ModuleLoadException( string message ) : base( message ) {}
	}

	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		protected ModuleLoadExceptionHandlerException( global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
			// Reads the same "NestedException" key that GetObjectData writes. Changing the key in
			// one place but not the other breaks the round trip.
			NestedException = (global::System.Exception)info.GetValue( "NestedException", typeof(global::System.Exception) );
		}
		/// <summary>
		/// innerException becomes the primary exception (InnerException), and nestedException is
		/// kept apart in NestedException.
		/// </summary>
		public ModuleLoadExceptionHandlerException( string message, global::System.Exception innerException, global::System.Exception nestedException ) : base( message, innerException )
		{
			NestedException = nestedException;
		}

		/// <summary>
		/// Placeholders are {0} the runtime type, {1} the message, {2} the primary (inner)
		/// exception text and {3} the nested exception text.
		/// </summary>
		private const string formatString = ""
			+ "\n"
			+ "{0}: {1}\n"
			+ "--- Start of primary exception ---\n"
			+ "{2}\n"
			+ "--- End of primary exception ---\n"
			+ "\n"
			+ "--- Start of nested exception ---\n"
			+ "{3}\n"
			+ "--- End of nested exception ---\n"
			+ ""
			;

		private global::System.Exception m_NestedException;

		public global::System.Exception NestedException
		{
			get { return m_NestedException; }
			set { m_NestedException = value; }
		}

		public override string ToString()
		{
			// A null inner or nested exception becomes an empty string, so the template is always
			// filled with four values.
			string innerToString = InnerException == null ? string.Empty : InnerException.ToString();
			string nestedToString = NestedException == null ? string.Empty : NestedException.ToString();
			return string.Format
			(
				formatString
				, GetType()
				, Message == null ? string.Empty : Message
				, innerToString == null ? string.Empty : innerToString
				, nestedToString == null ? string.Empty : nestedToString
			);
		}

		[System.Security.SecurityCritical]
		public override void GetObjectData( global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context )
		{
			// Base data goes in first, then the extra key that the deserializing constructor
			// expects.
			base.GetObjectData( info, context );
			info.AddValue( "NestedException", NestedException, typeof(global::System.Exception) );
		}
	}
}
