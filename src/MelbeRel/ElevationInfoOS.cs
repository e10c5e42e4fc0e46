/*
 * Holds the operating system's major version, whether elevation is enabled, the detected elevation
 * state and a message; the elevation states are numbered from one.
 */
using Microsoft.Win32;
using System.Security.Cryptography;

namespace MelbeRel
{
    public enum ELEVATION_STATE
    {
        ElevationDisabled = 1,
        ElevationTypeFull = 2,
        ElevationTypeLimited = 3,
        ElevationNotDetected = 4
    }

    public struct ElevationInfoOS
    {
        public bool ElevantEnabled;
        public int MajorVersion;
        public ELEVATION_STATE ElevantType;
        public string ElevationMessage;
    }
}
