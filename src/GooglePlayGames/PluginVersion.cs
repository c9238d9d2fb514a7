namespace GooglePlayGames
{
    /// <summary>
    /// Version number for the Play Games plugin for Unity.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The current version for CPP plugin. This version should
        /// be incremented whenever a new version of the Native
        /// plugin is checked in.
        /// </summary>
        public const string VersionKeyCPP = "00911";

        /// <summary>
        /// The current version for Unity plugin. This version should
        /// be incremented whenever a Unity-specific change is made.
        /// </summary>
        public const string VersionKeyU5 = "00915";

        /// <summary>
        /// Version info for the 27 Compatibility patch.
        /// </summary>
        public const string VersionKey27Patch = "00927a";

        /// <summary>
        /// Version for Jar Resolver.
        /// </summary>
        public const string VersionKeyJarResolver = "00928";

        /// <summary>
        /// Version for Native CRM support.
        /// </summary>
        public const string VersionKeyNativeCRM = "00930";

        /// <summary>
        /// Version Key for JNI Stats.
        /// </summary>
        public const string VersionKeyJNIStats = "00934";

        /// <summary>
        /// Version Key for Jar Resolver DLL.
        /// </summary>
        public const string VersionKeyJarResolverDLL = "00935";

        /// <summary>
        /// The numeric version code. This number should be incremented by
        /// 1 any time there is a request for new Native code for the project.
        /// </summary>
        public const int VersionInt = 2358;

        /// <summary>
        /// The version, in string format.
        /// </summary>
        public const string VersionString = "0.9.36";

        /// <summary>
        /// The version details to be reported when an error occurs.
        /// </summary>
        public const string VersionKey = "00936";

        /// <summary>
        /// The minimum required version of the Google Play Services
        /// library that this plugin requires.
        /// </summary>
        public const int MinGmsCoreVersionCode = 8487000;

        /// <summary>
        /// Unlike the numeric MinGmsCoreVersionCode, this is a version constraint string. The
        /// trailing plus accepts any version beginning with 9.
        /// </summary>
        public const string PlayServicesVersionConstraint = "9+";
    }
}
