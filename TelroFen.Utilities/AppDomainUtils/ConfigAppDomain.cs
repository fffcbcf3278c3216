/*
 * Stores and reads configuration strings as named data slots on the current AppDomain, so code in
 * the same domain can share settings such as library paths, language, help URL, component name and
 * active function without passing them around. SetValue and GetValue are the only members that
 * touch the domain, and the other accessors reach it through them, each with its own key string.
 * GetValue returns any stored object through ToString, or the caller's default when nothing is
 * stored. Errors are swallowed, so a failed write leaves the old value and a failed read yields
 * the default.
 */
using System;
using Ac.Gui.Controls;
using Ac.Gui.Forms;
using Ac.Products;

namespace TelroFen.Utilities.AppDomainUtils
{
    public class ConfigAppDomain
    {
        /// <summary>
        /// These three key fields are public static and not readonly, so reassigning one changes
        /// which slot the desired-language, panel-name and vendor accessors read or write.
        /// </summary>
        public static string DesiredLanguageDomainKey = "SmartDockDesiredLanguage";
        public static string SmartDockVendorPanelNameDomainKey = "SmartDockVendorPanelName";
        public static string SmartDockVendorDomainKey = "SmartDockVendorDomainValue";
        /// <summary>
        /// Reads the "LibraryPathFull" slot, which no setter in this class writes, so it yields ""
        /// unless other code has stored that key.
        /// </summary>
        public static string GetComponentLibaryPathToMetricOrImperial()
        {
            return GetValue("PelreLiaRevitBidExtentionsA41.LibraryPathFull", "");
        }
        /// <summary>
        /// Set Path to Revit Component Library
        /// </summary>
        public static void SetComponentLibaryPath(string path)
        {
            try
            {
                SetValue("PelreLiaRevitBidExtentionsA41.LibraryPath", path);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Get Path to Revit Component Library
        /// </summary>
        public static string GetComponentLibaryPath()
        {
            return GetValue("PelreLiaRevitBidExtentionsA41.LibraryPath", "");
        }



        /// <summary>
        /// This "Domain" variant uses its own key, so it is independent of the path written by
        /// SetComponentLibaryPath.
        /// </summary>
        public static void SetComponentLibaryPathDomain(string path)
        {
            try
            {
                SetValue("TelroFen.Domain.LibraryPath", path);
            }
            catch
            {

            }
        }
        public static string GetComponentLibaryPathDomain()
        {
            try
            {
                return GetValue("TelroFen.Domain.LibraryPath", "");
            }
            catch
            {

            }
            return "";
        }
        public static string GetComponentDataFolderPathDomain()
        {
            try
            {
                return GetValue("Ac.Domain.DataFolderPath", "");
            }
            catch
            {

            }
            return "";
        }

        /// <summary>
        /// Set Value by Domain Key
        /// </summary>
        public static void SetValue(string code, string value)
        {
            try
            {
                // SetData replaces whatever the key held before. A null value is stored as null,
                // which GetValue then treats as absent and answers with the default.
                AppDomain.CurrentDomain.SetData(code, value); 
            }
            catch
            {

            }
        }
        /// <summary>
        /// Get Value by Domain key. If no value is found takes default value.
        /// </summary>
        public static string GetValue(string code, string defaulValue)
        {
            try
            {
                object value = AppDomain.CurrentDomain.GetData(code);
                // Only null counts as missing: after SetValue("k", "") the call GetValue("k", "x")
                // returns "", not "x".
                if (value != null)
                {
                    return value.ToString();
                }
                return defaulValue;
            }
            catch
            {

            }
            return defaulValue;
        }

        /// <summary>
        /// The four values are stored first, then the cancel button is hidden, then the active
        /// function is cleared. If HideCancelButton throws, the catch skips the reset and the
        /// previous active function stays in place.
        /// </summary>
        public static void InitAppDomain(string LocalizationLanguage, string ApplicationData_ProductA41,string ApplicationData_SubProductA41, string HelpURL)
        {
            try
            {
                SetValue("PelreLiaRevitBidExtentionsA41.LocalizationLanguage", LocalizationLanguage);
                SetValue("PelreLiaRevitBidExtentionsA41.HelpURL", HelpURL);
                SetValue("ApplicationData_ProductA41", ApplicationData_ProductA41);
                SetValue("ApplicationData_SubProductA41", ApplicationData_SubProductA41); 
                Progress.HideCancelButton();
                SetValue("PelreLiaRevitBidExtentionsA41.ActiveFunction", "");

            }
            catch (Exception)
            { }
        }
        public static void InitAppDomain(string LocalizationLanguage, string ApplicationData_ProductA41, string ApplicationData_SubProductA41, string HelpURL, string ComponentDisplayName)
        {
            // The display name is written after the base initialisation and outside its try block.
            // SetValue swallows its own errors, so a failure there still does not propagate.
            InitAppDomain(LocalizationLanguage, ApplicationData_ProductA41, ApplicationData_SubProductA41, HelpURL);
            SetComponentDisplayName(ComponentDisplayName);


        }
        public static void SetComponentDisplayName(string ComponentDisplayName)
        {
            SetValue("PelreLiaRevitBidExtentionsA41.ComponentDisplayName", ComponentDisplayName);
        }
        public static void SetComponentName(string componentName)
        {
            SetValue("PelreLiaRevitBidExtentionsA41.ComponentName", componentName);
        }
        public static string GetComponentDisplayName()
        {
            return GetValue("PelreLiaRevitBidExtentionsA41.ComponentDisplayName", "");
        }

        public static void SetActiveFunction(string value)
        {
            SetValue("PelreLiaRevitBidExtentionsA41.ActiveFunction", value);
        }
        public static string GetActiveFunction()
        {
            return GetValue("PelreLiaRevitBidExtentionsA41.ActiveFunction", "");
        }

        /// <summary>
        /// Unlike most getters here, this one falls back to "tools4revit" rather than "" when no
        /// name has been stored.
        /// </summary>
        public static string GetComponentName()
        {
            return GetValue("PelreLiaRevitBidExtentionsA41.ComponentName", "tools4revit");
        }

        public static void SetDisplayVersion(string displayVersion)
        {
            SetValue("PelreLiaRevitBidExtentionsA41.DisplayVersion", displayVersion);
        }

        public static string GetDisplayVersion()
        {
            return GetValue("PelreLiaRevitBidExtentionsA41.DisplayVersion", "");
        }
        public static void SetComponentProgramDataForlder(string programDataForlder)
        {
            SetValue("PelreLiaRevitBidExtentionsA41.ProgramDataForlder", programDataForlder);

        }

        public static string GetComponentProgramDataForlder()
        {
            return GetValue("PelreLiaRevitBidExtentionsA41.ProgramDataForlder", "");
        }
        /// <summary>
        /// Shows Website with help for opened component.
        /// </summary>
        public static void ShowHelp()
        {
            try
            {
                string url = GetHelpUrl();
                // GetHelpUrl defaults to an empty string, so a missing URL is skipped here.
                if (!string.IsNullOrEmpty(url))
                {
                    HttpLinkLauncher.OpenLink(url);
                }
            }
            catch (Exception)
            {

            }
        }

        public static string GetHelpUrl(string defaultValue = "")
        {
            return GetValue("PelreLiaRevitBidExtentionsA41.HelpURL", defaultValue); 
        }

        /// <summary>
        /// Set ComponentLibraryUnitType
        /// </summary>
        public static void SetComponentLibraryUnitType(string unitType)
        {
            try
            {
                SetValue("Ac.RevitTRME.Extentions.LibraryUnitType", unitType);

            }
            catch
            {

            }
        }
        public static string GetComponentLibraryUnitType()
        {
            try
            {
                return GetValue("Ac.RevitTRME.Extentions.LibraryUnitType", "");

            }
            catch
            {

            }
            return "";
        }

        public static string GetHelpAdress(Component component)
        {
            try
            {
                // A null component, or null Parameters, throws inside the try and ends in the
                // final return of "".
                Parameter appGuidParameter = component.Parameters.Find(x => x.Key == "AppGuid");
                if (appGuidParameter != null)
                {
                    if (!String.IsNullOrWhiteSpace(appGuidParameter.Value))
                    {
                        // The key is the AppGuid value followed by "HelpUrl", so a value "abc"
                        // reads the slot "abcHelpUrl". A missing parameter, a blank value, or a
                        // blank stored URL all fall through to "".
                        string helpUrl = GetValue(appGuidParameter.Value + "HelpUrl", "");
                        if (!String.IsNullOrWhiteSpace(helpUrl))
                            return helpUrl;

                    }
                }
            }
            catch
            {

            }
            return "";
        }

        /// <summary>
        /// Null, empty or whitespace input is replaced with "en". Any other string is stored as
        /// given, without checking that it is a two-letter code.
        /// </summary>
        public static void SetDesiredLanguage(string twoLetterIsoLanguage)
        {
            if (String.IsNullOrWhiteSpace(twoLetterIsoLanguage))
            {
                twoLetterIsoLanguage = "en";

            }
            // The key comes from the mutable DesiredLanguageDomainKey field, so GetDesiredLanguage
            // reads the same slot only while that field is unchanged.
            SetValue(DesiredLanguageDomainKey, twoLetterIsoLanguage);
        }

        public static string GetDesiredLanguage(string defaultValue)
        {
            return GetValue(DesiredLanguageDomainKey, defaultValue); 
        }


        /// <summary>
        /// Callers supply their own fallback here, while GetPanelNameBySmartDock below fixes its
        /// own. This class has no setter for either key.
        /// </summary>
        public static string GetDockVendorDomainValue(string defaultValue)
        {
            return GetValue(SmartDockVendorDomainKey, defaultValue);
        }

        public static string GetPanelNameBySmartDock()
        {
            // When no panel name is stored, this returns "TOOLS 4 BIM".
            return GetValue(SmartDockVendorPanelNameDomainKey, "TOOLS 4 BIM");
        }
    }
}
