namespace MEdiaSpaceOffice.Properties
{
    using System.Drawing;
    using System.Resources;

    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("MEdiaSpaceOffice.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap notconnected
        {
            get { return ((Bitmap)(ResourceManager.GetObject("notconnected"))); }
        }

        internal static Bitmap call_xlarge
        {
            get { return ((Bitmap)(ResourceManager.GetObject("call_xlarge"))); }
        }

        internal static Bitmap hangup_xlarge
        {
            get { return ((Bitmap)(ResourceManager.GetObject("hangup_xlarge"))); }
        }

        internal static Bitmap file_xlarge
        {
            get { return ((Bitmap)(ResourceManager.GetObject("file_xlarge"))); }
        }

        internal static Bitmap doorbell_large
        {
            get { return ((Bitmap)(ResourceManager.GetObject("doorbell_large"))); }
        }

        internal static Bitmap config_large
        {
            get { return ((Bitmap)(ResourceManager.GetObject("config_large"))); }
        }
    }
}
