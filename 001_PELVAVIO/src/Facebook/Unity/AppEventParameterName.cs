namespace Facebook.Unity
{
    /// <summary>
    /// App event parameter names are used for object query.
    /// </summary>
    public static class AppEventParameterName
    {
        /// <summary>
        /// The ContentId for the EventName.
        /// </summary>
        public const string ContentID = "fb_content_id";

        /// <summary>
        /// The ContentType for the EventName.
        /// </summary>
        public const string ContentType = "fb_content_type";

        /// <summary>
        /// The currency for the monetary value .
        /// </summary>
        public const string Currency = "fb_currency";

        /// <summary>
        /// A description.
        /// </summary>
        public const string Description = "fb_description";

        /// <summary>
        /// The level for the EventName.
        /// </summary>
        public const string Level = "fb_level";

        /// <summary>
        /// The maximum Rating value.
        /// </summary>
        public const string MaxRatingValue = "fb_max_rating_value";

        /// <summary>
        /// The number of items being purchased as a numeric.
        /// </summary>
        public const string NumItems = "fb_num_items";

        /// <summary>
        /// Whether payment info is available as a numeric.
        /// </summary>
        public const string PaymentInfoAvailable = "fb_payment_info_available";

        /// <summary>
        /// The registration method clients use (like Facebook, email, etc).
        /// </summary>
        public const string RegistrationMethod = "fb_registration_method";

        /// <summary>
        /// The string provided by the user for a search operation.
        /// </summary>
        public const string SearchString = "fb_search_string";

        /// <summary>
        /// Whether a successful operation or not, as a numeric.
        /// </summary>
        public const string Success = "fb_success";
    }
}
