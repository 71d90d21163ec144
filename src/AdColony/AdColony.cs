/*
 * Declares integer-backed enums for ad metadata (education, gender, marital status), ad
 * orientation, zone type and in-app purchase engagement. Every enum starts at zero, and Unknown is
 * zero wherever it appears.
 */
namespace AdColony
{
    /// <summary>
    /// Values rise with schooling, from GradeSchool at 1 to GraduateDegree at 7, with 0 for
    /// Unknown.
    /// </summary>
    public enum AdMetadataEducationLevelType : int {
        Unknown = 0,
        GradeSchool = 1,
        SomeHighSchool = 2,
        HighSchool = 3,
        SomeCollege = 4,
        AssociateDegree = 5,
        BachelorDegree = 6,
        GraduateDegree = 7,
    }
    public enum AdMetadataGenderType : int {
        Unknown = 0,
        Male = 1,
        Female = 2,
    }
    public enum AdMetadataMaritalStatusType : int {
        Unknown = 0,
        Single = 1,
        Married = 2,
    }
    public enum AdOrientationType : int {
        AdColonyOrientationPortrait = 0,
        AdColonyOrientationLandscape = 1,
        AdColonyOrientationAll = 2,
    }
    public enum AdZoneType : int {
        AdColonyZoneTypeInterstitial = 0,
        AdColonyZoneTypeBanner = 1,
        AdColonyZoneTypeNative = 2,
    }
    public enum AdsIAPEngagementType : int {
        AdColonyIAPEngagementEndCard = 0,
        AdColonyIAPEngagementOverlay = 1,
    }
}
