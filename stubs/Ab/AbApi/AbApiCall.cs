// Stand-in for the maker's AbApi library: one call to the maker's web API. The API server is not rebuilt;
// the call goes to the address in G.S.ApiUrl, and with none set no request is made.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using AbSettings;

namespace AbApi
{
    public class AbApiCall
    {
        protected NameValueCollection data = new NameValueCollection();

        public AbApiCall()
        {
            Commands = new List<XElement>();
        }

        /// <summary>
        /// The elements of the last reply, one command each.
        /// </summary>
        public List<XElement> Commands { get; private set; }

        public virtual void AddDefaultCallParameters()
        {
            data.Add("app", G.S.AppName);
            data.Add("version", GetType().Assembly.GetName().Version.ToString());
            data.Add("language", G.Language == null ? null : G.Language.LanguageCultureName);
        }

        /// <summary>
        /// Posts the parameters to G.S.ApiUrl and handles the commands of the reply; false when no address is set.
        /// </summary>
        public bool Execute()
        {
            if (string.IsNullOrEmpty(G.S.ApiUrl)) return false;
            AddDefaultCallParameters();
            using (var client = new WebClient())
            {
                var reply = Encoding.UTF8.GetString(client.UploadValues(G.S.ApiUrl, data));
                Commands = XElement.Parse(reply).Elements().ToList();
            }
            HandleCommands();
            return true;
        }

        protected virtual void HandleCommands()
        {
            foreach (var e in Commands.Where(c => c.Name == "UpdateAvailableAt"))
            {
                HandleElementUpdateAvailableAt(e);
            }
        }

        protected virtual void HandleElementUpdateAvailableAt(XElement xml)
        {
            G.log("Update available at " + xml.Value);
        }
    }
}
