/*
 * Opens a FileStream with retries: FileNotFoundException and DirectoryNotFoundException are
 * rethrown at once, and any other failure is retried after a pause that grows with each attempt.
 * The error from the last attempt is rethrown.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService
{
    public abstract class FileUtilities
    {
        /// <summary>
        /// Counts retries after the first try, so SafeOpen makes up to four attempts in all.
        /// </summary>
        private const int NUMBER_OF_RETRIES = 3;

        private static readonly Regex s_FileNameRegex;

        static FileUtilities()
        {
            var invalidChars = new System.Text.StringBuilder();
            invalidChars.Append(Path.DirectorySeparatorChar);
            invalidChars.Append(Path.AltDirectorySeparatorChar);
            invalidChars.Append(Path.PathSeparator);
            invalidChars.Append(Path.VolumeSeparatorChar);
            invalidChars.Append(Path.GetInvalidPathChars());
            invalidChars.Append(Path.GetInvalidFileNameChars());
            invalidChars.Append(".?*:\"<>|");

            s_FileNameRegex = new Regex(
                string.Format(CultureInfo.InvariantCulture, @"^[^{0}]+(\.[^{0}]+)*$", Regex.Escape(invalidChars.ToString()))
                );
        }

        /// <summary>
        /// Mode, access and share go straight to the FileStream constructor. The caller owns the
        /// returned stream and must dispose it.
        /// </summary>
        public static FileStream SafeOpen(string p_Path, FileMode p_Mode, FileAccess p_Access, FileShare p_Share)
        {
            Debug.Assert(!string.IsNullOrEmpty(p_Path));

            FileStream fileStream = null;

            // The loop has no exit test. It ends only through the break after a successful open or
            // through a rethrow.
            for (int attempts = 0; ; ++attempts)
            {
                try
                {
                    fileStream = new FileStream(p_Path, p_Mode, p_Access, p_Share);
                }
                catch (FileNotFoundException)
                {
                    // If file doesn't exists, there is no purpose to retry, simply throw the exception.
                    throw;
                }
                catch (DirectoryNotFoundException)
                {
                    // If directory doesn't exists, there is no purpose to retry, simply throw the exception.
                    throw;
                }
                catch (Exception)
                {
                    // With a limit of 3, attempts 0, 1 and 2 fail and retry. The failure at
                    // attempt 3 is rethrown.
                    if (attempts >= NUMBER_OF_RETRIES) // Throw the exception if maximum retries attempt has been reached.
                        throw;

                    // The pauses are 0, 1000 and 2000 ms, so the first retry runs immediately.
                    Thread.Sleep(attempts * 1000);
                    continue;
                }
                break;
            }

            Debug.Assert(fileStream != null);

            return fileStream;
        }
    }
}
