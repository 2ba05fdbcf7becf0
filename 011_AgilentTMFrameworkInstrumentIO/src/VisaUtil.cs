namespace Agilent.TMFramework.InstrumentIO
{
   /// <summary>
   /// Contains IO related utility methods.
   /// </summary>
   public sealed class VisaUtil
	{
      /// <summary>
      /// The private constructor stops instances, because the class has only static members.
      /// </summary>
      private VisaUtil()
      {
      }

      /// <summary>
      /// Indicates whether or not a VISA status code represents a failure.
      /// </summary>
      /// <param name="status">A <see cref="VisaStatus"/> code.</param>
      /// <returns><b>true</b> if the VISA status code represents an error; otherwise, <b>false</b>.</returns>
      /// <remarks>
      /// Normally you should not need to use this method when using high-level VISA functions, since they
      /// automatically throw a <see cref="VisaException"/> when an error occurs. You may still want to use this
      /// method if you are invoking unmanaged VISA functions directly.
      /// </remarks>
      public static bool Failed(VisaStatus status)
      {
         // The enum overloads cast to int so they share one rule with the int overloads, which
         // also accept raw codes from unmanaged calls.
         return Failed((int)status);
      }

      /// <summary>
      /// Indicates whether or not a VISA status code represents an error.
      /// </summary>
      /// <param name="status">A VISA <see cref="VisaStatus"/> code.</param>
      /// <returns><b>true</b> if the VISA status code represents an error; otherwise, <b>false</b>.</returns>
      /// <remarks>
      /// Normally you should not need to use this method when using high-level VISA functions, since they
      /// automatically throw a <see cref="VisaException"/> when an error occurs. You may still want to use this
      /// method if you are invoking unmanaged VISA functions directly.
      /// </remarks>
      public static bool Failed(int status)
      {
         // Only negative codes are errors. Failed and Succeeded are exact complements for every
         // int.
         return status < 0;
      }

      /// <summary>
      /// Indicates whether or not a VISA status code represents a warning.
      /// </summary>
      /// <param name="status">A VISA <see cref="VisaStatus"/> code.</param>
      /// <returns><b>true</b> if the VISA status code represents a warning; otherwise, <b>false</b>.</returns>
      /// <remarks>
      /// Normally you should not need to use this method when using high-level VISA functions, since they
      /// automatically throw a <see cref="VisaWarningException"/> when a warning occurs. This exception
      /// can be ignored with the executor's ignore warning flag but not it's ignore error flag. You may
      /// still want to use this method if you are invoking unmanaged VISA functions directly.
      /// </remarks>
      public static bool IsWarning(VisaStatus status)
      {
         return IsWarning((int)status);
      }

      /// <summary>
      /// Indicates whether or not a VISA status code represents a warning.
      /// </summary>
      /// <param name="status">A VISA <see cref="VisaStatus"/> code.</param>
      /// <returns><b>true</b> if the VISA status code represents a warning; otherwise, <b>false</b>.</returns>
      /// <remarks>
      /// Normally you should not need to use this method when using high-level VISA functions, since they
      /// automatically throw a <see cref="VisaWarningException"/> when a warning occurs. This exception
      /// can be ignored with the executor's ignore warning flag but not it's ignore error flag. You may
      /// still want to use this method if you are invoking unmanaged VISA functions directly.
      /// </remarks>
      public static bool IsWarning(int status)
      {
         // Zero is success but not a warning, so a zero code makes IsWarning false while Succeeded
         // is true.
         return status > 0;
      }

      /// <summary>
      /// Indicates whether or not a VISA status code represents a success.
      /// </summary>
      /// <param name="status">A VISA <see cref="VisaStatus"/> code.</param>
      /// <returns><b>true</b> if the VISA status code represents a success; otherwise, <b>false</b>.</returns>
      /// <remarks>
      /// Normally you should not need to use this method when using high-level VISA functions, since they
      /// automatically throw a <see cref="VisaException"/> when an error occurs. You may still want to use this
      /// method if you are invoking unmanaged VISA functions directly.
      /// </remarks>
      public static bool Succeeded(VisaStatus status)
      {
         return Succeeded((int)status);
      }

      /// <summary>
      /// Indicates whether or not a VISA status code represents a success.
      /// </summary>
      /// <param name="status">A VISA <see cref="VisaStatus"/> code.</param>
      /// <returns><b>true</b> if the VISA status code represents a success; otherwise, <b>false</b>.</returns>
      /// <remarks>
      /// Normally you should not need to use this method when using high-level VISA functions, since they
      /// automatically throw a <see cref="VisaException"/> when an error occurs. You may still want to use this
      /// method if you are invoking unmanaged VISA functions directly.
      /// </remarks>
      public static bool Succeeded(int status)
      {
         // Warnings count as success here, so callers that must tell them apart also need
         // IsWarning.
         return status >= 0;
      }

      /// <summary>
      /// Gets the VISA version's major version.
      /// </summary>
      /// <param name="version">A VISA numeric version.</param>
      /// <returns>The major portion of the version parameter.</returns>
      public static int GetMajorVersion(int version)
      {
         // Casting to uint makes the shift logical, so a set top bit cannot fill the result with
         // ones. unchecked keeps the cast of a negative version from throwing in a checked build.
         // The major part is the top 12 bits: 0x00500800 gives 5.
         return unchecked((int)(((uint)version & 0xfff00000) >> 20));
      }

      /// <summary>
      /// Gets the VISA version's minor version.
      /// </summary>
      /// <param name="version">A VISA numeric version.</param>
      /// <returns>The minor portion of the version parameter.</returns>
      public static int GetMinorVersion(int version)
      {
         // The minor part is bits 8 through 19 (12 bits): 0x00500800 masks to 0x00000800, which
         // shifts down to 8.
         return unchecked((int)(((uint)version & 0x000FFF00) >> 8));
      }

      /// <summary>
      /// Gets the VISA version's sub-minor version.
      /// </summary>
      /// <param name="version">A VISA numeric version.</param>
      /// <returns>The sub-minor portion of the version parameter.</returns>
      public static int GetSubMinorVersion(int version)
      {
         // The sub-minor part is the low 8 bits only, so it ranges from 0 to 255: 0x00500800 gives
         // 0.
         return unchecked((int)((uint)version & 0x000000FF));
      }
   }
}
