/*
 * Extends an API call. It checks the returned command elements for ChangeApiKeyTo before base
 * handling runs, adds the application title as an extra call parameter, and leaves
 * update-available handling empty.
 */
using AbSettings;
using System.Xml.Linq;

namespace RegistryCleaner
{
    internal class ApplicationTemplateApiCall : AbApi.AbApiCall
    {
        protected override void HandleCommands()
        {
            foreach (XElement e in Commands)
            {
                if (e.Name == "ChangeApiKeyTo")
                {
                    HandleElementChangeApiKeyTo(e);
                }
            }
            // This runs after the loop, so every command, ChangeApiKeyTo included, still reaches
            // base handling.
            base.HandleCommands();
        }

        protected virtual void HandleElementChangeApiKeyTo(XElement xml)
        {
            // It writes to the log only when the element exists and has non-blank text.
            if (xml != null && !string.IsNullOrWhiteSpace(xml.Value))
            {
                G.log("Replacing key ");
                G.log("Key replaced with ");
            }
        }

        public override void AddDefaultCallParameters()
        {
            base.AddDefaultCallParameters();
            data.Add("strangeKey", G.S.ApplicationTitle);
        }

        /// <summary>
        /// This empty override means the base version does not run for this element.
        /// </summary>
        protected override void HandleElementUpdateAvailableAt(XElement xml)
        {            
        }
    }
}
