namespace GoogleMobileAds.Api
{
    ///<summary>Describes the gender of a user.</summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so a default-initialised Gender is Unknown.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
