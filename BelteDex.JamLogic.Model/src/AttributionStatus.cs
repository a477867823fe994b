/*
 * Flag set that records the outcome of an attribution together with the reasons it was missing
 * data or was refused. Unknown is zero, and every other member is a distinct power of two, so
 * members can be combined.
 */
using System;

namespace BelteDex.JamLogic.Model;

[Flags]
public enum AttributionStatus
{
    Unknown = 0,
    Success = 1,
    Skipped = 2,
    Failed = 4,
    NotInMcRich = 8,
    NotInJl = 16,
    AlreadyInOtherOrg = 32,
    InvalidOrg = 64,
    MissingIp = 128,
    MissingImei = 256,
    MissingVinNumber = 512,
    MissingTerritory = 1024,
    UnsupportedDevice = 2048,
    AlreadyInClientOrg = 4096,
    MissingOA = 8192,
    MissingFacture = 16384,
    MissingProductDescription = 32768,
    InternalError = 65536
}
