namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender, either GenderMale or GenderFemale.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender. Used as a default gender.
        /// </summary>
        Unknown = 0,
        
        /// <summary>
        /// Male gender.
        /// </summary>
        Male = 1,
        
        /// <summary>
        /// Female gender.
        /// </summary>
        Female = 2
    }
}
