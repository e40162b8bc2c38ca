/*
 * Loads content embedded in the assembly as manifest resources whose names start with the
 * QuataNia.LocalContent prefix. Text resources are read whole and deserialized from JSON with
 * Newtonsoft.Json, binary resources are read into byte arrays, and callers can also take an open
 * resource stream. Local firmware bytes are wrapped in a FirmwareInfo whose version and status
 * depend on the byte count.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using System;
using QuataNia.Model;
using Newtonsoft.Json.Converters;
using QuataNia.Common;
using QuataNia.Common.Enums;
using QuataNia.Services.Impl.Firebase;

namespace QuataNia.Common
{
    internal static class LocalContentHelper
    {
        /// <summary>
        /// Resource name prefix. GetLocalStream adds a dot after it, and the firmware methods
        /// append their suffix directly.
        /// </summary>
        private const string FilesNamespace = "QuataNia.LocalContent";

        private static Assembly GetAssembly()
        {
            return typeof(LocalContentHelper).GetTypeInfo().Assembly;
        }

        /// <summary>
        /// Expects the full manifest resource name and returns the whole resource as one string.
        /// Disposing the reader also disposes the resource stream.
        /// </summary>
        private static string GetContentString(string jsonName)
        {
            using (var reader = new StreamReader(GetAssembly().GetManifestResourceStream(jsonName)))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Sizes the buffer from the stream length and fills it with a single Read call, returning
        /// the resource as raw bytes.
        /// </summary>
        private static byte[] GetFileBytes(string fileName)
        {
            using (var stream = GetAssembly().GetManifestResourceStream(fileName))
            {
                byte[] fileBytes = new byte[stream.Length];
                stream.Read(fileBytes, 0, fileBytes.Length);
                return fileBytes;
            }
        }

        internal static List<Country> GetCountries()
        {
            return Deserialize<List<Country>>(GetContentString($"{FilesNamespace}.Countries.json"));
        }

        private static T Deserialize<T> (string content) where T : class
        {
            return JsonConvert.DeserializeObject<T>(content);
        }

        /// <summary>
        /// The stream is returned open and not disposed here, so the caller owns it and must
        /// dispose it.
        /// </summary>
        internal static Stream GetLocalStream(string filename)
        {
            return GetAssembly().GetManifestResourceStream($"{FilesNamespace}." + filename);
        }

        internal static FirmwareInfo GetLocalFirmware()
        {
            FirmwareInfo firmware = new FirmwareInfo();
            try
            {
                // FirmwareFile is concatenated to the prefix with no separator added, so any
                // separator has to be part of that constant.
                var fileBytes = GetFileBytes(FilesNamespace + FirmwareConstants.FirmwareVersion.FirmwareFile);
                firmware.Id = 1;
                // Files under 90 bytes get the force-update version and update-needed status. For
                // example, a 40-byte resource takes this branch, while a 2000-byte one gets the
                // current version and local status. Both keep the bytes.
                if (fileBytes.Length < 90)
                {
                    firmware.Version = FirmwareConstants.FirmwareVersion.FirmwareVersionNumberForceUpdate;
                    firmware.FileBytes = fileBytes;
                    firmware.Status = FirmwareConstants.FirmwareVersion.FirmwareStatusUpdatedUpdateNeeded;
                }
                else
                {
                    firmware.Version = FirmwareConstants.FirmwareVersion.FirmwareVersionNumberCurrent;
                    firmware.FileBytes = fileBytes;
                    firmware.Status = FirmwareConstants.FirmwareVersion.FirmwareStatusUpdatedLokal;
                }
                firmware.Description = "Firmware Version " + firmware.Version;
            }
            catch (Exception ex)
            {
                // On failure only Version is set; Id, FileBytes, Status and Description are not
                // assigned. The exception is logged to Crashlytics under the GetLocalFirmware tag.
                firmware.Version = FirmwareConstants.FirmwareVersion.FirmwareVersionNumberForceUpdate;
                CrossFirebaseCrashlytics.Current.LogException(ex, "GetLocalFirmware");
            }

            return firmware;
        }

        internal static byte[] GetTestFirmware()
        {
            return GetFileBytes(FilesNamespace + ".firmware.bin");
        }
    }
}
