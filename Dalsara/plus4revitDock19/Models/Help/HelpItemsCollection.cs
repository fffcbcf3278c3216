/*
 * Builds the help entries shown in the dock for the current vendor and caches them on first read.
 * The HelpCollection getter calls InitializeDefaultHelpItems whenever its backing list is empty.
 * That method reads the "Vendor" theme value and hands off to one of five static builders. Each
 * builder creates HelpItem objects with a title, a Text that is plain or uses HTML-style markup,
 * an optional WPF FlowDocument, an optional link and an image path. Each builder returns only the
 * items it finished before any exception. An empty result leaves the cache empty, so the getter
 * tries again on its next read.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Dalsara.plus4revitDock19.Views.Themes;
using Dalsara.plus4revitDock19.Views.WPF;
using Ac.Mui;

namespace Dalsara.plus4revitDock19.Models.Help
{
    /// <summary>
    /// Holds one list of help entries. The static builders can also be called directly to get a
    /// fresh list without going through an instance or its cache.
    /// </summary>
    public class HelpItemsCollection
    {
        #region Properties

        /// <summary>
        /// Starts as an empty list so the getter's Count check works on the first read. An empty
        /// list here is the signal to rebuild from the vendor defaults.
        /// </summary>
        private List<HelpItem> _helpCollection = new List<HelpItem>();
        /// <summary>
        /// Lazily filled list of help entries. The build creates FlowDocument, Paragraph, Image and
        /// Hyperlink objects, which belong to the thread that creates them, so the first read
        /// should happen on the thread that displays the help view.
        /// </summary>
        public List<HelpItem> HelpCollection
        {
            get
            {
                // Empty means either not yet built or the last build produced nothing, so the
                // defaults are built now. For example, after a caller assigns new List<HelpItem>()
                // through the setter, the next read returns the vendor defaults rather than an
                // empty list.
                if (_helpCollection.Count == 0)
                {
                    _helpCollection = InitializeDefaultHelpItems();
                }
                return _helpCollection;
            }
            // The assigned list is stored as given. Callers must not assign null, because the
            // getter reads Count before anything else.
            set { _helpCollection = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Chooses a builder from the "Vendor" theme value. The switch matches exactly and is
        /// case-sensitive, so "itx", " ITX" and any unknown key fall through to the default branch
        /// and get the AGA items.
        /// </summary>
        public static List<HelpItem> InitializeDefaultHelpItems()
        {
            // The vendor is read once per build. Once HelpCollection holds a non-empty list, a
            // later change of this value has no effect on that list.
            var vendor = ThemeManager.GetValue("Vendor");
            // A null, empty or whitespace-only value is treated as "AGA", so "", "  " and an
            // explicit "AGA" all produce the same list.
            if (string.IsNullOrWhiteSpace(vendor)) vendor = "AGA";
            switch (vendor)
            {
                case "ITX":
                    return InitializeITXHelpItems();
                case "PROCAD":
                    return InitializePROCADHelItems();
                case "AGA":
                    return InitializeAGAHelItems();
                case "DALSARA":
                    return InitializeDALSARAHelItems();
                case "PSS":
                    return InitializePSSHelItems();
                // Any key without its own case also gets the AGA items. Adding a vendor therefore
                // needs a new case here as well as a new builder.
                default:
                    return InitializeAGAHelItems();
            }
        }

        /// <summary>
        /// Builds four items in this order: getting started, tool usage, support contact and social
        /// media. Each item's paragraphs are added to its FlowDocument in display order. The Text
        /// property carries a separate version of the same content, with HTML-style tags in the
        /// support and social media items.
        /// </summary>
        public static List<HelpItem> InitializeAGAHelItems()
        {
            var helpItems = new List<HelpItem>();

            // An exception anywhere in this block is caught and the items added so far are
            // returned. If the first item fails, the result is empty and HelpCollection calls this
            // builder again on its next read.
            try
            {
                // Each HelpItem is filled in completely before it is added to the list, so a throw
                // partway through an item never leaves a half-built entry behind.
                var helpItem1 = new HelpItem();
                helpItem1.Title = "Get Started";
                helpItem1.Text = "How to use TOOLS 4 BIM Dock";
                var p_helpItem1 = new Paragraph();
                p_helpItem1.Inlines.Add(new Bold(new Run("How to use TOOLS 4 BIM Dock")));
                // The FlowDocument constructor makes the bold heading its first block. Later
                // Blocks.Add calls append below it, so the order of these calls is the order
                // shown.
                helpItem1.FlowDocumentText = new FlowDocument(p_helpItem1);
                var p2_helpItem1 = new Paragraph();
                p2_helpItem1.Inlines.Add(new Run("Follow a few simple step-by-step instructions to ensure proper Dock installation and usage."));
                helpItem1.FlowDocumentText.Blocks.Add(p2_helpItem1);
                // The address comes from ThemeManager.GetGettingStartedLink. The Uri constructor
                // throws for null or for a string it cannot parse, which ends the try block before
                // this first item is added and leaves the whole list empty.
                helpItem1.Link = new Uri(ThemeManager.GetGettingStartedLink());
                helpItem1.LinkText = string.Empty;
                // Item images are kept as component-relative path strings, unlike the inline
                // images below, which are loaded as BitmapImage objects from full pack URIs.
                helpItem1.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/Start48x48.png";
                helpItems.Add(helpItem1);

                var helpItem2 = new HelpItem();
                helpItem2.Title = "How to use BRIGHTLINE Tools";
                helpItem2.Text = "How to use a Tool";
                var p_helpItem2 = new Paragraph();
                p_helpItem2.Inlines.Add(new Bold(new Run("How to use a Tool")));
                helpItem2.FlowDocumentText = new FlowDocument(p_helpItem2);
                var p2_helpItem2 = new Paragraph();
                p2_helpItem2.Inlines.Add(new Run("Every product has "));
                p2_helpItem2.Inlines.Add(new Bold(new Run("e-Help")));
                p2_helpItem2.Inlines.Add(new Run(" with video tutorials, technical documentation, and more."));
                helpItem2.FlowDocumentText.Blocks.Add(p2_helpItem2);
                var p3_helpItem2 = new Paragraph();
                p3_helpItem2.Inlines.Add(new Run("Press F1 or click the "));
                // Adding an Image to a paragraph's Inlines wraps it in an InlineUIContainer, so it
                // sits in the line between the text runs. A WPF element can have only one parent,
                // so every inline image in this class is a new Image instance rather than a shared
                // one.
                var infoImage = new Image();
                // Fixes the info icon at 14 by 14 units, the size named in its file name,
                // independent of the bitmap's own pixel size.
                infoImage.Width = 14;
                infoImage.Height = 14;
                // A pack URI is absolute, so RelativeOrAbsolute accepts it as such. Each inline
                // image in this class repeats this pattern with its own file name.
                infoImage.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/IconInfo14X14.png", UriKind.RelativeOrAbsolute));
                p3_helpItem2.Inlines.Add(infoImage);
                p3_helpItem2.Inlines.Add(new Run(" button on the product menu in the Tools dialog."));
                helpItem2.FlowDocumentText.Blocks.Add(p3_helpItem2);
                var p4_helpItem2 = new Paragraph();
                p4_helpItem2.Inlines.Add(new Run("Please follow the instructions to start using the software properly."));
                helpItem2.FlowDocumentText.Blocks.Add(p4_helpItem2);
                // No Link and an empty LinkText, so this item's content comes only from its
                // FlowDocument and its Text.
                helpItem2.Link = null;
                helpItem2.LinkText = string.Empty;
                helpItem2.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/eHelpAGA.png";
                helpItems.Add(helpItem2);

                var helpItem3 = new HelpItem();
                // The title is looked up through Localization with the key "labelSupprot" together
                // with an English text. The body paragraphs below are fixed strings and do not go
                // through Localization.
                helpItem3.Title = Localization.GetString("labelSupprot", "Support");
                // The same content as the FlowDocument below, written as HTML-style markup with a
                // mailto anchor. The two are separate copies, so a change to one is not carried
                // over to the other.
                helpItem3.Text = "We strive to respond thoughtfully to the needs of every client.<br /><br />Contact us: <a rel=\"nofollow\" href=\"mailto:support@brightline.example\">support@brightline.example</a><br /><br />Please explain the problem/question in detail.";
                // Unlike the first two items, the FlowDocument starts empty and every paragraph,
                // including the first, is appended through Blocks.
                helpItem3.FlowDocumentText = new FlowDocument();
                var p_helpItem3 = new Paragraph();
                p_helpItem3.Inlines.Add(new Run("We strive to respond thoughtfully to the needs of every client."));
                helpItem3.FlowDocumentText.Blocks.Add(p_helpItem3);
                var p2_helpItem3 = new Paragraph();
                // Adding a string to Hyperlink.Inlines wraps it in a Run, so the address itself is
                // the clickable text.
                var link = new Hyperlink();
                link.Inlines.Add("support@brightline.example");
                // Clicking the link runs AppCommands.SupportMailWithLicenses with the mailto
                // string as its parameter. The social media icons use AppCommands.OpenLink
                // instead.
                link.Command = AppCommands.SupportMailWithLicenses;
                link.CommandParameter = "mailto:support@brightline.example";
                p2_helpItem3.Inlines.Add(link);
                helpItem3.FlowDocumentText.Blocks.Add(p2_helpItem3);
                var p3_helpItem3 = new Paragraph();
                p3_helpItem3.Inlines.Add(new Run("Please explain the problem/question in detail."));
                helpItem3.FlowDocumentText.Blocks.Add(p3_helpItem3);
                helpItem3.Link = null;
                helpItem3.LinkText = "";
                helpItem3.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/SupportAGA.png";
                helpItems.Add(helpItem3);

                var helpItem4 = new HelpItem();
                helpItem4.Title = Localization.GetString("labelSocialMedia", "Social Media");
                // The markup lists the same four social addresses as the Hyperlinks built below,
                // but as a separate copy. Changing an address means editing both this string and
                // the matching CommandParameter.
                helpItem4.Text = "<strong>Join BRIGHTLINE TOOLS4BIM Community</strong><br /><br />Connect with us to find out the latest news, ask questions and get feedback from the community.<br /><br /><a rel=\"nofollow\" href=\"https://www.youtube.com/user/BrightlineLtd\"><img src=\"/Dalsara.plus4revitDock19;component/Resources/Help/youtube.png\" Width=\"28\" Height=\"28\"/></a> <a rel=\"nofollow\" href=\"https://www.facebook.com/pages/Brightline\"><img src=\"/Dalsara.plus4revitDock19;component/Resources/Help/facebook.png\" Width=\"28\" Height=\"28\"/></a> <a rel=\"nofollow\" href=\"https://www.linkedin.com/grp/home?gid=1000001\"><img src=\"/Dalsara.plus4revitDock19;component/Resources/Help/linedin.png\" Width=\"28\" Height=\"28\"/></a> <a rel=\"nofollow\" href=\"https://twitter.com/brightline\"><img src=\"/Dalsara.plus4revitDock19;component/Resources/Help/twitter.png\" Width=\"28\" Height=\"28\"/></a>";
                helpItem4.FlowDocumentText = new FlowDocument();
                var p_helpItem4 = new Paragraph();
                p_helpItem4.Inlines.Add(new Bold(new Run("Join BRIGHTLINE TOOLS4BIM Community")));
                helpItem4.FlowDocumentText.Blocks.Add(p_helpItem4);
                var p2_helpItem4 = new Paragraph();
                p2_helpItem4.Inlines.Add(new Run("Join us to find out the latest news, ask questions and get feedback from the community."));
                helpItem4.FlowDocumentText.Blocks.Add(p2_helpItem4);
                var p3_helpItem4 = new Paragraph();
                // Each social icon is an Image nested inside a Hyperlink, so the whole 28 by 28
                // picture is the click target. Clicking runs OpenLink with the URL string set as
                // CommandParameter.
                var img1 = new Image();
                img1.Width = 28;
                img1.Height = 28;
                img1.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/youtube.png", UriKind.RelativeOrAbsolute));
                var link1 = new Hyperlink();
                link1.Inlines.Add(img1);
                link1.Command = AppCommands.OpenLink;
                link1.CommandParameter = "https://www.youtube.com/user/BrightlineLtd";
                p3_helpItem4.Inlines.Add(link1);
                var img2 = new Image();
                img2.Width = 28;
                img2.Height = 28;
                // The first icon has no margin and each later icon gets a left margin of 5. This
                // gives a 5-unit gap between neighbouring icons and no gap before the first.
                img2.Margin = new Thickness(5, 0, 0, 0);
                img2.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/facebook.png", UriKind.RelativeOrAbsolute));
                var link2 = new Hyperlink();
                link2.Inlines.Add(img2);
                link2.Command = AppCommands.OpenLink;
                link2.CommandParameter = "https://www.facebook.com/pages/Brightline";
                p3_helpItem4.Inlines.Add(link2);
                var img3 = new Image();
                img3.Width = 28;
                img3.Height = 28;
                img3.Margin = new Thickness(5, 0, 0, 0);
                img3.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/linedin.png", UriKind.RelativeOrAbsolute));
                var link3 = new Hyperlink();
                link3.Inlines.Add(img3);
                link3.Command = AppCommands.OpenLink;
                link3.CommandParameter = "https://www.linkedin.com/grp/home?gid=1000001";
                p3_helpItem4.Inlines.Add(link3);
                var img4 = new Image();
                img4.Width = 28;
                img4.Height = 28;
                img4.Margin = new Thickness(5, 0, 0, 0);
                img4.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/twitter.png", UriKind.RelativeOrAbsolute));
                var link4 = new Hyperlink();
                link4.Inlines.Add(img4);
                link4.Command = AppCommands.OpenLink;
                link4.CommandParameter = "https://twitter.com/brightline";
                p3_helpItem4.Inlines.Add(link4);
                // All four linked icons sit in one paragraph, so they flow side by side in the
                // order added: YouTube, Facebook, LinkedIn, Twitter.
                helpItem4.FlowDocumentText.Blocks.Add(p3_helpItem4);
                helpItem4.Link = null;
                helpItem4.LinkText = "";
                helpItem4.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/social_media.png";
                helpItems.Add(helpItem4);
            }
            catch
            {
            }

            // Holds four items when nothing threw, and fewer otherwise.
            return helpItems;
        }

        /// <summary>
        /// Builds three items with German text: getting started, support contact and social media.
        /// The first item has no FlowDocumentText, so its content is only its Text and Link. The
        /// social media item has an empty Text, so its content is only its FlowDocument.
        /// </summary>
        public static List<HelpItem> InitializeDALSARAHelItems()
        {
            // Filled in the same order as the items appear in the dock. An exception stops the
            // filling at that point.
            var helpItems = new List<HelpItem>();

            try
            {
                var helpItem1 = new HelpItem();
                helpItem1.Title = "Erste Schritte";
                helpItem1.Text = "Mit ein paar einfachen Schritten schnell zu den Mehrwerten des Dock.";
                // Depends on ThemeManager.GetGettingStartedLink just as the AGA builder does: if
                // the Uri cannot be built, nothing has been added yet and the result is empty.
                helpItem1.Link = new Uri(ThemeManager.GetGettingStartedLink());
                helpItem1.LinkText = string.Empty;
                helpItem1.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/Start48x48.png";
                helpItems.Add(helpItem1);

                var helpItem3 = new HelpItem();
                helpItem3.Title = Localization.GetString("labelSupprot", "Support");
                helpItem3.Text = "Wir versuchen immer, auf die Belange unserer Kunden einzugehen.<br /><br /><a rel=\"nofollow\" href=\"mailto:team@dockteam.example\">team@dockteam.example</a><br /><br />Bitte beschreibt eure Fragen/Probleme detailliert.";
                helpItem3.FlowDocumentText = new FlowDocument();
                var p_helpItem3 = new Paragraph();
                p_helpItem3.Inlines.Add(new Run("Wir versuchen immer, auf die Belange unserer Kunden einzugehen."));
                helpItem3.FlowDocumentText.Blocks.Add(p_helpItem3);
                var p2_helpItem3 = new Paragraph();
                var link = new Hyperlink();
                link.Inlines.Add("team@dockteam.example");
                // Here the mailto address goes through OpenLink, not through
                // SupportMailWithLicenses as in the AGA and PSS support items.
                link.Command = AppCommands.OpenLink;
                link.CommandParameter = "mailto:team@dockteam.example";
                p2_helpItem3.Inlines.Add(link);
                helpItem3.FlowDocumentText.Blocks.Add(p2_helpItem3);
                var p3_helpItem3 = new Paragraph();
                p3_helpItem3.Inlines.Add(new Run("Bitte beschreibt eure Fragen/Probleme detailliert."));
                helpItem3.FlowDocumentText.Blocks.Add(p3_helpItem3);
                helpItem3.Link = null;
                helpItem3.LinkText = "";
                // Uses the same image as the phone item in the ITX builder rather than the support
                // image used by the AGA builder.
                helpItem3.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/telefoon.png";
                helpItems.Add(helpItem3);

                var helpItem4 = new HelpItem();
                helpItem4.Title = Localization.GetString("labelSocialMedia", "Social Media");
                // The Text is empty, so this item's body exists only in the FlowDocument below.
                helpItem4.Text = "";
                helpItem4.FlowDocumentText = new FlowDocument();
                var p_helpItem4 = new Paragraph();
                p_helpItem4.Inlines.Add(new Bold(new Run("Tretet der Dalsara plus4revit Community bei!")));
                helpItem4.FlowDocumentText.Blocks.Add(p_helpItem4);
                var p2_helpItem4 = new Paragraph();
                p2_helpItem4.Inlines.Add(new Run("Folgt uns und erhaltet die neuesten Nachrichten, Tipps & Tricks, stellt eure Fragen und erhaltet Antworten aus der Community."));
                helpItem4.FlowDocumentText.Blocks.Add(p2_helpItem4);
                var p3_helpItem4 = new Paragraph();
                // Only two icons are built here, Facebook first and YouTube second. The second
                // icon carries the 5-unit left margin that separates it from the first.
                var img1 = new Image();
                img1.Width = 28;
                img1.Height = 28;
                img1.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/facebook.png", UriKind.RelativeOrAbsolute));
                var link1 = new Hyperlink();
                link1.Inlines.Add(img1);
                link1.Command = AppCommands.OpenLink;
                link1.CommandParameter = "https://www.facebook.com/dockteam";
                p3_helpItem4.Inlines.Add(link1);
                var img2 = new Image();
                img2.Width = 28;
                img2.Height = 28;
                img2.Margin = new Thickness(5, 0, 0, 0);
                img2.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/youtube.png", UriKind.RelativeOrAbsolute));
                var link2 = new Hyperlink();
                link2.Inlines.Add(img2);
                link2.Command = AppCommands.OpenLink;
                link2.CommandParameter = "https://www.youtube.com/channel/dockteam";
                p3_helpItem4.Inlines.Add(link2);
                helpItem4.FlowDocumentText.Blocks.Add(p3_helpItem4);
                helpItem4.Link = null;
                helpItem4.LinkText = "";
                helpItem4.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/social_media_dalsara.png";
                helpItems.Add(helpItem4);
            }
            catch
            {
            }

            return helpItems;
        }

        /// <summary>
        /// Builds seven items, most with Dutch text. The getting started, QuickSupport, portal and
        /// FAQ items each set a fixed absolute Link, and all but the first also give LinkText a
        /// label. The tool-usage and social media items use a FlowDocument, and the phone item has
        /// only plain Text. Unlike the AGA, DALSARA and PSS builders, the getting started address
        /// is a fixed string, not read from ThemeManager.
        /// </summary>
        public static List<HelpItem> InitializeITXHelpItems()
        {
            // Items are added one by one in display order, so an exception partway through keeps
            // only the items that come before it.
            var helpItems = new List<HelpItem>();

            try
            {
                var helpItem1 = new HelpItem();
                helpItem1.Title = "Get Started";
                helpItem1.Text = "How to use TOOLS 4 BIM Dock.";
                // A fixed address with an empty LinkText, the same link pattern as the getting
                // started items of the other builders.
                helpItem1.Link = new Uri("http://tools.harbortech.example");
                helpItem1.LinkText = string.Empty;
                helpItem1.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/Start48x48.png";
                helpItems.Add(helpItem1);

                var helpItem2 = new HelpItem();
                helpItem2.Title = "Hoe kunt u TOOLS 4 BIM tools gebruiken?";
                helpItem2.Text = "Hoe kunt u TOOLS 4 BIM tools gebruiken?";
                var p_helpItem2 = new Paragraph();
                p_helpItem2.Inlines.Add(new Run("Elk product heeft "));
                p_helpItem2.Inlines.Add(new Bold(new Run("e-learning")));
                p_helpItem2.Inlines.Add(new Run(" met video’s, technische documentatie etc."));
                // The FlowDocument starts directly with the body paragraph. Unlike the AGA
                // tool-usage item, there is no bold heading paragraph.
                helpItem2.FlowDocumentText = new FlowDocument(p_helpItem2);
                var p2_helpItem2 = new Paragraph();
                p2_helpItem2.Inlines.Add(new Run("Druk op F1 of klik op het "));
                var infoImage = new Image();
                infoImage.Width = 14;
                infoImage.Height = 14;
                infoImage.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/IconInfo14X14.png", UriKind.RelativeOrAbsolute));
                p2_helpItem2.Inlines.Add(infoImage);
                p2_helpItem2.Inlines.Add(new Run(" in het productmenu."));
                helpItem2.FlowDocumentText.Blocks.Add(p2_helpItem2);
                helpItem2.Link = null;
                helpItem2.LinkText = string.Empty;
                helpItem2.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/eHelpBlack48x48.png";
                helpItems.Add(helpItem2);

                var helpItem3 = new HelpItem();
                helpItem3.Title = "QuickSupport";
                helpItem3.Text = "Met QuickSupport kunnen wij met u meekijken op uw scherm. Start deze tool als een supportmedewerker hierom vraagt.";
                helpItem3.Link = new Uri("http://www.harbortech.example/downloads/HarbortechQuickSupport.exe");
                // A non-empty LinkText pairs this Link with a label. The portal and FAQ items
                // below do the same, while the items above leave LinkText empty.
                helpItem3.LinkText = "starten";
                helpItem3.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/QuickSupport.png";
                helpItems.Add(helpItem3);

                var helpItem4 = new HelpItem();
                helpItem4.Title = "KlantenPortal";
                helpItem4.Text = "Via ons klantenportal kunt u een overzicht van uw support-historie inzien en een nieuwe supportcall toevoegen.";
                helpItem4.Link = new Uri("http://portal.harbortech.example");
                helpItem4.LinkText = "inloggen";
                helpItem4.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/website.png";
                helpItems.Add(helpItem4);

                var helpItem5 = new HelpItem();
                helpItem5.Title = "SupportPhone";
                // The \n is a plain newline inside Text. This item sets no Link and no
                // FlowDocumentText.
                helpItem5.Text = "Naast het klantenportal kunt u ook via onze telefonische supportdesk uw vragen stellen.\nBel 000 – 555 01 23.";
                helpItem5.Link = null;
                helpItem5.LinkText = string.Empty;
                helpItem5.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/telefoon.png";
                helpItems.Add(helpItem5);

                var helpItem6 = new HelpItem();
                helpItem6.Title =  Localization.GetString("labelSocialMedia", "Social Media");
                helpItem6.Text = "<strong>Join HARBORTECH Community</strong><br /><br />Connect with us to find out the latest news, ask questions and get feedback from the community.<br /><br /><a rel=\"nofollow\" href=\"https://www.youtube.com/user/BrightlineLtd\"><img src=\"/Dalsara.plus4revitDock19;component/Resources/Help/youtube.png\" Width=\"28\" Height=\"28\"/></a> <a rel=\"nofollow\" href=\"https://www.facebook.com/pages/Brightline\"><img src=\"/Dalsara.plus4revitDock19;component/Resources/Help/facebook.png\" Width=\"28\" Height=\"28\"/></a> <a rel=\"nofollow\" href=\"https://www.linkedin.com/grp/home?gid=1000001\"><img src=\"/Dalsara.plus4revitDock19;component/Resources/Help/linedin.png\" Width=\"28\" Height=\"28\"/></a> <a rel=\"nofollow\" href=\"https://twitter.com/brightline\"><img src=\"/Dalsara.plus4revitDock19;component/Resources/Help/twitter.png\" Width=\"28\" Height=\"28\"/></a>";
                // The bold heading is the only text paragraph in this FlowDocument. The four icons
                // follow in the second paragraph, with no description paragraph between them as
                // there is in the AGA version.
                helpItem6.FlowDocumentText = new FlowDocument();
                var p_helpItem6 = new Paragraph();
                p_helpItem6.Inlines.Add(new Bold(new Run("Join HARBORTECH Community")));
                helpItem6.FlowDocumentText.Blocks.Add(p_helpItem6);
                var p2_helpItem6 = new Paragraph();
                var img1 = new Image();
                img1.Width = 28;
                img1.Height = 28;
                img1.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/youtube.png", UriKind.RelativeOrAbsolute));
                var link1 = new Hyperlink();
                link1.Inlines.Add(img1);
                link1.Command = AppCommands.OpenLink;
                link1.CommandParameter = "https://www.youtube.com/user/Harbortech";
                p2_helpItem6.Inlines.Add(link1);
                var img2 = new Image();
                img2.Width = 28;
                img2.Height = 28;
                img2.Margin = new Thickness(5, 0, 0, 0);
                img2.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/facebook.png", UriKind.RelativeOrAbsolute));
                var link2 = new Hyperlink();
                link2.Inlines.Add(img2);
                link2.Command = AppCommands.OpenLink;
                link2.CommandParameter = "https://www.facebook.com/harbortech";
                p2_helpItem6.Inlines.Add(link2);
                var img3 = new Image();
                img3.Width = 28;
                img3.Height = 28;
                img3.Margin = new Thickness(5, 0, 0, 0);
                img3.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/linedin.png", UriKind.RelativeOrAbsolute));
                var link3 = new Hyperlink();
                link3.Inlines.Add(img3);
                link3.Command = AppCommands.OpenLink;
                link3.CommandParameter = "https://www.linkedin.com/company/harbortech";
                p2_helpItem6.Inlines.Add(link3);
                var img4 = new Image();
                img4.Width = 28;
                img4.Height = 28;
                img4.Margin = new Thickness(5, 0, 0, 0);
                img4.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/twitter.png", UriKind.RelativeOrAbsolute));
                var link4 = new Hyperlink();
                link4.Inlines.Add(img4);
                link4.Command = AppCommands.OpenLink;
                link4.CommandParameter = "https://twitter.com/harbortech";
                p2_helpItem6.Inlines.Add(link4);
                helpItem6.FlowDocumentText.Blocks.Add(p2_helpItem6);
                helpItem6.Link = null;
                helpItem6.LinkText = "";
                helpItem6.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/social_media.png";
                helpItems.Add(helpItem6);

                var helpItem7 = new HelpItem();
                helpItem7.Title = "Meest gestelde vragen";
                helpItem7.Text = "Klik op de FAQ voor onze meest gestelde vragen.";
                // The last item added. Because items are added only after they are fully built,
                // any exception above means this item is missing from the result.
                helpItem7.Link = new Uri("http://www.harbortech.example/supportdesk/faq/");
                helpItem7.LinkText = "FAQ";
                helpItem7.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/iconfaq48x48.png";
                helpItems.Add(helpItem7);
            }
            catch
            {
            }

            return helpItems;
        }

        /// <summary>
        /// Builds four items with Polish text: getting started, tool usage, activation and support.
        /// The getting started and activation items set ImageMargin to zero and ImageWidth to 68,
        /// and take Start78x77.png from Resources instead of Resources/Help. The other two items
        /// leave those properties unset.
        /// </summary>
        public static List<HelpItem> InitializePROCADHelItems()
        {
            // Returned as built so far if an exception occurs. None of the four items depends on
            // ThemeManager.
            var helpItems = new List<HelpItem>();
                
            try
            {
                var helpItem1 = new HelpItem();
                // The getting started, activation and support titles go through Localization. The
                // tool-usage title is a fixed Polish string.
                helpItem1.Title =  Localization.GetString("labelGetStarted", "Get Started");
                // The markup repeats as an anchor the same address that Link holds. No
                // FlowDocument is built for this item.
                helpItem1.Text = "Pierwsze kroki z PLANWERK Tools4Revit. Poznaj aplikacje i jej mozliwosci. <a rel=\"nofollow\" href=\"http://www.planwerk.example/tools4revit_rozpocznij\">Kliknij tutaj>>></a>";
                helpItem1.Link = new Uri("http://www.planwerk.example/tools4revit_rozpocznij");
                helpItem1.LinkText = string.Empty;
                helpItem1.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Start78x77.png";
                helpItem1.ImageMargin = new Thickness(0);
                helpItem1.ImageWidth = 68;
                helpItems.Add(helpItem1);

                var helpItem2 = new HelpItem();
                helpItem2.Title = "Jak używać Tools4Revit"; 
                helpItem2.Text = "Jak używać aplikacje";
                var p_helpItem2 = new Paragraph();
                p_helpItem2.Inlines.Add(new Run("Każdy produkt posiada "));
                p_helpItem2.Inlines.Add(new Bold(new Run("e-help")));
                p_helpItem2.Inlines.Add(new Run(" z plikami wideo, dokumentacją techniczną i więcej..."));
                // The FlowDocument begins with the body paragraph that names e-help; the F1
                // paragraph with the inline info icon is appended after it.
                helpItem2.FlowDocumentText = new FlowDocument(p_helpItem2);
                var p2_helpItem2 = new Paragraph();
                p2_helpItem2.Inlines.Add(new Run("Wybierz F1 albo kliknij na znaku "));
                var infoImage = new Image();
                infoImage.Width = 14;
                infoImage.Height = 14;
                infoImage.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/IconInfo14X14.png", UriKind.RelativeOrAbsolute));
                p2_helpItem2.Inlines.Add(infoImage);
                p2_helpItem2.Inlines.Add(new Run(" w menu produktu w zakładce \"Tools\""));
                helpItem2.FlowDocumentText.Blocks.Add(p2_helpItem2);
                helpItem2.Link = null;
                helpItem2.LinkText = string.Empty;
                helpItem2.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/eHelpAGA.png";
                helpItems.Add(helpItem2);

                var helpItem3 = new HelpItem();
                helpItem3.Title =  Localization.GetString("labelActivation", "Activation");
                helpItem3.Text = "Dowiedz się jak aktywować pakiet narzędzi PLANWERK Tools4Revit. <a rel=\"nofollow\" href=\"http://www.planwerk.example/tools4revit_aktywacja\">Kliknij tutaj>>></a>";
                helpItem3.Link = new Uri("http://www.planwerk.example/tools4revit_aktywacja");
                helpItem3.LinkText = string.Empty;
                helpItem3.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Start78x77.png";
                helpItem3.ImageMargin = new Thickness(0);
                helpItem3.ImageWidth = 68;
                helpItems.Add(helpItem3);

                // This support item has only markup Text with a mailto anchor. Unlike the AGA and
                // PSS support items, it has no FlowDocument and no Hyperlink command.
                var helpItem4 = new HelpItem();
                helpItem4.Title =  Localization.GetString("labelSupprot", "Support");
                helpItem4.Text = "W wypadku pytań technicznych prosimy o kontakt pod adresem e-mail: <a rel=\"nofollow\" href=\"mailto:tools4revit@planwerk.example\">tools4revit@planwerk.example</a> lub pod telefonem: 800 555 010";
                helpItem4.Link = null;
                helpItem4.LinkText = string.Empty;
                helpItem4.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/SupportAGA.png";
                helpItems.Add(helpItem4);
            }
            catch
            {
            }

            return helpItems;
        }

        /// <summary>
        /// Builds three items with Russian text: getting started, support and social media. It
        /// follows the AGA builder closely: a bold heading plus body paragraph for getting started,
        /// a support address sent through SupportMailWithLicenses, and a social paragraph with two
        /// icons, YouTube then Facebook.
        /// </summary>
        public static List<HelpItem> InitializePSSHelItems()
        {
            // Filled in display order. An exception keeps only the items completed before it.
            var helpItems = new List<HelpItem>();

            try
            {
                var helpItem1 = new HelpItem();
                helpItem1.Title = "Начало работы";
                helpItem1.Text = "Как работать с инструментами TOOLS 4 BIM Dock";
                var p_helpItem1 = new Paragraph();
                p_helpItem1.Inlines.Add(new Bold(new Run("Как работать с инструментами TOOLS 4 BIM Dock")));
                helpItem1.FlowDocumentText = new FlowDocument(p_helpItem1);
                var p2_helpItem1 = new Paragraph();
                p2_helpItem1.Inlines.Add(new Run("Следуйте простой пошаговой инструкции, что гарантирует правильную установку и работу Dock."));
                helpItem1.FlowDocumentText.Blocks.Add(p2_helpItem1);
                // As in the AGA builder, a Uri that cannot be built here leaves the result empty,
                // so HelpCollection tries the build again on its next read.
                helpItem1.Link = new Uri(ThemeManager.GetGettingStartedLink());
                helpItem1.LinkText = string.Empty;
                helpItem1.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/Start48x48.png";
                helpItems.Add(helpItem1);

                var helpItem3 = new HelpItem();
                helpItem3.Title = Localization.GetString("labelSupprot", "Support");
                helpItem3.Text = "Если у Вас возникли трудности, Вы можете связаться с нами по почте:<br /><br /><a rel=\"nofollow\" href=\"mailto:helpme@nordbau.example\">helpme@nordbau.example</a><br /><br />Пожалуйста, опишите Вашу проблему/вопрос подробнее.";
                helpItem3.FlowDocumentText = new FlowDocument();
                var p_helpItem3 = new Paragraph();
                p_helpItem3.Inlines.Add(new Run("Если у Вас возникли трудности, Вы можете связаться с нами по почте:"));
                helpItem3.FlowDocumentText.Blocks.Add(p_helpItem3);
                var p2_helpItem3 = new Paragraph();
                // The address string becomes the link's Run. Clicking runs SupportMailWithLicenses
                // with the mailto form as CommandParameter.
                var link = new Hyperlink();
                link.Inlines.Add("helpme@nordbau.example");
                link.Command = AppCommands.SupportMailWithLicenses;
                link.CommandParameter = "mailto:helpme@nordbau.example";
                p2_helpItem3.Inlines.Add(link);
                helpItem3.FlowDocumentText.Blocks.Add(p2_helpItem3);
                var p3_helpItem3 = new Paragraph();
                p3_helpItem3.Inlines.Add(new Run("Пожалуйста, опишите Вашу проблему/вопрос подробнее."));
                helpItem3.FlowDocumentText.Blocks.Add(p3_helpItem3);
                helpItem3.Link = null;
                helpItem3.LinkText = "";
                helpItem3.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/SupportAGA.png";
                helpItems.Add(helpItem3);

                var helpItem4 = new HelpItem();
                helpItem4.Title = Localization.GetString("labelSocialMedia", "Social Media");
                // As in the other builders, the markup copy and the Hyperlinks below carry the
                // same two addresses separately, so both must be kept in step.
                helpItem4.Text = "<strong>Присоединяйтесь к сообществу Нордбау</strong><br /><br />Присоединяйтесь к нам, чтобы оперативно узнавать о наиболее важных событиях, готовящихся конференциях и других интересных новостях.<br /><br /><a rel=\"nofollow\" href=\"http://www.youtube.com/user/Nordbau\"><img src=\"/Dalsara.plus4revitDock19;component/Resources/Help/youtube.png\" Width=\"28\" Height=\"28\"/></a> <a rel=\"nofollow\" href=\"https://www.facebook.com/groups/NordbauCompany\"><img src=\"/Dalsara.plus4revitDock19;component/Resources/Help/facebook.png\" Width=\"28\" Height=\"28\"/></a>";
                helpItem4.FlowDocumentText = new FlowDocument();
                var p_helpItem4 = new Paragraph();
                p_helpItem4.Inlines.Add(new Bold(new Run("Присоединяйтесь к сообществу Нордбау")));
                helpItem4.FlowDocumentText.Blocks.Add(p_helpItem4);
                var p2_helpItem4 = new Paragraph();
                p2_helpItem4.Inlines.Add(new Run("Присоединяйтесь к нам, чтобы оперативно узнавать о наиболее важных событиях, готовящихся конференциях и других интересных новостях."));
                helpItem4.FlowDocumentText.Blocks.Add(p2_helpItem4);
                var p3_helpItem4 = new Paragraph();
                var img1 = new Image();
                img1.Width = 28;
                img1.Height = 28;
                img1.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/youtube.png", UriKind.RelativeOrAbsolute));
                var link1 = new Hyperlink();
                link1.Inlines.Add(img1);
                link1.Command = AppCommands.OpenLink;
                link1.CommandParameter = "http://www.youtube.com/user/Nordbau";
                p3_helpItem4.Inlines.Add(link1);
                var img2 = new Image();
                img2.Width = 28;
                img2.Height = 28;
                img2.Margin = new Thickness(5, 0, 0, 0);
                img2.Source = new BitmapImage(new Uri("pack://application:,,,/Dalsara.plus4revitDock19;component/Resources/Help/facebook.png", UriKind.RelativeOrAbsolute));
                var link2 = new Hyperlink();
                link2.Inlines.Add(img2);
                link2.Command = AppCommands.OpenLink;
                link2.CommandParameter = "https://www.facebook.com/groups/NordbauCompany";
                p3_helpItem4.Inlines.Add(link2);
                helpItem4.FlowDocumentText.Blocks.Add(p3_helpItem4);
                helpItem4.Link = null;
                helpItem4.LinkText = "";
                // This builder uses the same social media image as the DALSARA one, not the AGA
                // one.
                helpItem4.ImageSource = "/Dalsara.plus4revitDock19;component/Resources/Help/social_media_dalsara.png";
                helpItems.Add(helpItem4);
            }
            catch
            {
            }

            // Holds three items when nothing threw, and fewer otherwise.
            return helpItems;
        }

        #endregion
    }
}
