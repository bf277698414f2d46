namespace Engineer.Properties
{
    /// <summary>
    /// Strongly-typed access to the program's string resources (Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Engineer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string VersionHeader
        {
            get { return ResourceManager.GetString("VersionHeader"); }
        }
    }
}
