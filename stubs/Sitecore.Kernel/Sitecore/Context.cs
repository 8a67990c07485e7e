// Stand-in for the host's Sitecore.Context: the current request's (or thread's) user, site, item, database, language and job.
using Sitecore.Security.Accounts;

namespace Sitecore
{
    public static class Context
    {
        /// <summary>The switched user of this thread, else the logged-in user, else the anonymous user.</summary>
        public static User User
        {
            get { return UserSwitcher.CurrentValue ?? Security.Authentication.AuthenticationManager.GetActiveUser(); }
        }

        private static Globalization.Language s_Language;

        /// <summary>The current content language ("en" unless set).</summary>
        public static Globalization.Language Language
        {
            get { return s_Language ?? (s_Language = Globalization.Language.Parse("en")); }
            set { s_Language = value; }
        }

        public static Data.Database Database { get; set; }

        public static Data.Database ContentDatabase { get; set; }

        private static Data.Items.DeviceItem s_Device;

        /// <summary>The device switched in on this thread, else the one set.</summary>
        public static Data.Items.DeviceItem Device
        {
            get { return Data.DeviceSwitcher.CurrentValue ?? s_Device; }
            set { s_Device = value; }
        }

        private static Sites.SiteContext s_Site;

        /// <summary>The site switched in on this thread, else the one set.</summary>
        public static Sites.SiteContext Site
        {
            get { return Sites.SiteContextSwitcher.CurrentValue ?? s_Site; }
            set { s_Site = value; }
        }

        /// <summary>Makes the configured site of that name the context site.</summary>
        public static void SetActiveSite(string siteName)
        {
            Site = Configuration.Factory.GetSite(siteName);
        }

        public static Data.Items.Item Item { get; set; }

        public static Jobs.Job Job
        {
            get { return Jobs.JobManager.GetCurrentJob(); }
        }

        public static System.Globalization.CultureInfo Culture
        {
            get { return Language.CultureInfo; }
        }

        public static string GetDeviceName()
        {
            return Device != null ? Device.Name : string.Empty;
        }

        private static Web.UI.Sheer.ClientPage s_ClientPage;

        public static Workflows.WorkflowContext Workflow { get; } = new Workflows.WorkflowContext();

        /// <summary>The request's shell page, else the one set.</summary>
        public static Web.UI.Sheer.ClientPage ClientPage
        {
            get { return (System.Web.HttpContext.Current != null ? System.Web.HttpContext.Current.Handler as Web.UI.Sheer.ClientPage : null) ?? s_ClientPage; }
            set { s_ClientPage = value; }
        }

        /// <summary>The page mode of the request, from its "sc_mode" ("edit", "preview") and "sc_device" query string values.</summary>
        public static class PageMode
        {
            private static string Mode
            {
                get { return System.Web.HttpContext.Current != null ? System.Web.HttpContext.Current.Request.QueryString["sc_mode"] : null; }
            }

            public static bool IsPageEditor
            {
                get { return Mode == "edit"; }
            }

            public static bool IsExperienceEditor
            {
                get { return IsPageEditor; }
            }

            public static bool IsPreview
            {
                get { return Mode == "preview"; }
            }

            public static bool IsSimulatedDevicePreviewing
            {
                get { return IsPreview && !string.IsNullOrEmpty(System.Web.HttpContext.Current.Request.QueryString["sc_device"]); }
            }
        }
    }
}
