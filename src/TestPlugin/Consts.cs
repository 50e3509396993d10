namespace Plugin
{
    public static class Consts
    {
        /// <summary>
        /// Идентификатор, который необходим для работы Front API версии 5.0 и выше
        /// </summary>
        /// <remarks>
        /// Укажите, если планируется поставлять плагин в iikoOffice (iikoRMS)
        /// </remarks>
        public const int PluginLicenseModuleId = 21016318;
        /// <summary>
        /// The endpoint and the version, type and name values below are attached to every log event
        /// as tags or properties. ReleaseVersion is also passed to Plugin.Run.
        /// </summary>
        public const string SentryDsn = "https://SENTRY_PUBLIC_KEY@sentry.vendor.example/56";
        public const string ElkUrl = "https://logs.vendor.example";
        public const string ReleaseVersion = "0.5.12";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sdk-v7";
        public const string SourceName = "plugin";
        public const string PluginName = "TestPlugin";
    }
}
