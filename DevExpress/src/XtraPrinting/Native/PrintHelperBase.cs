/*
 * Prints, previews and exports IPrintable components through the printing assembly, which is
 * loaded by name when the type initializes and is reached only by reflection. CreatePS creates one
 * PrintingSystem lazily and keeps it in a static field, so calls share it, along with the page
 * settings stored by SetPageSettings. Each public operation first builds a PrintableComponentLink
 * through CreateLink. CreateLink applies the stored page settings, binds the printing system and
 * the component, and generates the document. Preview and printing then call a method on the link
 * with the background flag set, while exports clear that flag and call the export method on the
 * shared printing system.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.IO;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraPrinting.Native {
    public class PrintHelperBase {
        /// <summary>
        /// Set just before the missing-assembly exception is thrown, so CreatePS throws at most
        /// once; later calls return quietly and leave the printing system null.
        /// </summary>
        static bool exceptionIsThrown = false;
        /// <summary>
        /// When true, CreatePS throws if the printing assembly was not loaded; when false it just
        /// returns and callers get null.
        /// </summary>
        static bool throwExceptionIfPrintingNotAvailable;
        static bool isPrintingAvailable;
        /// <summary>
        /// Assembly resolved in the static constructor; null means operations that rely on the
        /// shared printing system return null.
        /// </summary>
        static System.Reflection.Assembly printingAssembly;
        /// <summary>
        /// Shared printing system, created once by CreatePS and bound to every link built without
        /// an explicit printing system; typed as object because its type is reached only by
        /// reflection.
        /// </summary>
        static object ps =null;
        /// <summary>
        /// Clone of the last settings passed to SetPageSettings; null means ApplyPageSettings sets
        /// nothing on new links.
        /// </summary>
        static PageSettings pageSettings = null;
        /// <summary>
        /// Runs once before first use, so IsPrintingAvailable stays fixed for the lifetime of the
        /// type.
        /// </summary>
        static PrintHelperBase() {
            printingAssembly = DevExpress.Data.Utils.Helpers.LoadWithPartialName("DevExpress.XtraPrinting, Version=11.1.5.0");
            isPrintingAvailable = printingAssembly != null;
        }

        /// <summary>
        /// Tells printables that implement IPrintableEx that the export has finished; plain
        /// IPrintable instances are skipped. Only InvokePSMember calls this.
        /// </summary>
        static void OnEndActivity(IPrintable printable) {
            if(printable is IPrintableEx)
                ((IPrintableEx)printable).OnEndActivity();
        }


        /// <summary>
        /// Read by CreatePS; once the one-time exception has been thrown, setting this again has no
        /// further effect.
        /// </summary>
        public static bool ThrowExceptionIfPrintingNotAvailable {
            get { return throwExceptionIfPrintingNotAvailable; }
            set { throwExceptionIfPrintingNotAvailable = value; }
        }
        public static bool IsPrintingAvailable { get { return isPrintingAvailable; } }

        /// <summary>
        /// Leaves ps null when the assembly is missing; otherwise it creates the PrintingSystem on
        /// the first call and returns early on later ones. If CreateInstance returns null, the next
        /// call tries again.
        /// </summary>
        protected static void CreatePS() {
            if(printingAssembly == null) {
                if(ThrowExceptionIfPrintingNotAvailable && !exceptionIsThrown) {
                    exceptionIsThrown = true;
                    throw new Exception("DevExpress.XtraPrinting isn't found.");
                }
                return;
            }
            if(ps != null)
                return;
            ps = printingAssembly.CreateInstance("DevExpress.XtraPrinting.PrintingSystem");
        }
        /// <summary>
        /// Copies the stored page settings onto a freshly created link through setters looked up by
        /// name, before CreateLink gives the link its printing system and component.
        /// CustomPaperSize is set only for a custom kind with both dimensions non-zero: Custom 850
        /// by 1100 gives Size(850, 1100), while Custom 850 by 0 skips it and sets only the kind,
        /// name, orientation and margins.
        /// </summary>
        protected static void ApplyPageSettings(object printableLink) {
            if(!IsActualPageSettings(pageSettings))
                return;
            Type linkType = printableLink.GetType();
            linkType.InvokeMember("PaperKind", BindingFlags.SetProperty, null, printableLink, new object[] { pageSettings.PaperSize.Kind });
            if(pageSettings.PaperSize.Kind == PaperKind.Custom && pageSettings.PaperSize.Width != 0 && pageSettings.PaperSize.Height != 0)
                linkType.InvokeMember("CustomPaperSize", BindingFlags.SetProperty, null, printableLink, new object[] { new Size(pageSettings.PaperSize.Width, pageSettings.PaperSize.Height) });
            linkType.InvokeMember("PaperName", BindingFlags.SetProperty, null, printableLink, new object[] { pageSettings.PaperSize.PaperName });
            linkType.InvokeMember("Landscape", BindingFlags.SetProperty, null, printableLink, new object[] { pageSettings.Landscape });
            linkType.InvokeMember("Margins", BindingFlags.SetProperty, null, printableLink, new object[] { pageSettings.Margins });
        }
        /// <summary>
        /// Settings count as usable only if they exist and reading PaperSize does not throw; the
        /// value read is discarded, since the access itself is the test.
        /// </summary>
        static bool IsActualPageSettings(PageSettings pageSettings) {
            if(pageSettings == null)
                return false;
            try {
                PaperSize paperSize = pageSettings.PaperSize;
            }
            catch {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Uses the shared printing system and creates it if needed; returns null when it cannot be
        /// created.
        /// </summary>
        protected static object CreateLink(IPrintable printable, bool createInBackgroundThread) {
            CreatePS();
            return CreateLink(printable, ps, createInBackgroundThread);
        }
        /// <summary>
        /// Builds a link in a fixed order: dispose the printing system's current document, apply
        /// page settings, attach the printing system, attach the component, notify IPrintableEx of
        /// the start, then call CreateDocument with the background flag. Returns null before any of
        /// these steps if the printable or printing system is null or the link type cannot be
        /// instantiated.
        /// </summary>
        protected static object CreateLink(IPrintable printable, object ps, bool createInBackgroundThread) {
            if(printable == null || ps == null)
                return null;
            object result = printingAssembly.CreateInstance("DevExpress.XtraPrinting.PrintableComponentLink");
            if(result == null)
                return null;
            ((PrintingSystemBase)ps).Document.Dispose();
            ApplyPageSettings(result);
            Type linkType = result.GetType();
            linkType.InvokeMember("PrintingSystem", BindingFlags.SetProperty, null, result, new object[] { ps });
            linkType.InvokeMember("Component", BindingFlags.SetProperty, null, result, new object[] { printable });
            // OnStartActivity comes before CreateDocument so the component is told before
            // generation begins; the matching OnEndActivity is sent only on the export path in
            // InvokePSMember.
            if(printable is IPrintableEx)
                ((IPrintableEx)printable).OnStartActivity();
            linkType.InvokeMember("CreateDocument", BindingFlags.InvokeMethod, null, result, new object[] { createInBackgroundThread });
            return result;
        }
        /// <summary>
        /// Returns null when the printing assembly is missing or the created instance does not
        /// implement IPrintingSystem.
        /// </summary>
        public static IPrintingSystem GetCurrentPS() {
            CreatePS();
            return ps as IPrintingSystem;
        }
        /// <summary>
        /// Print and ShowPrintDialog act on the link with the background flag set; the return value
        /// is the link, not the result of the invoked method.
        /// </summary>
        public static object Print(IPrintable printable) {
            return InvokePrintableLinkMember("Print", printable, new object[] { "" });
        }
        public static object ShowPrintDialog(IPrintable printable) {
            return InvokePrintableLinkMember("PrintDlg", printable, new object[] { });
        }
        /// <summary>
        /// Every export overload passes its arguments unchanged to the method of that name on the
        /// shared printing system, and the overload there is chosen by the number and runtime types
        /// of those arguments.
        /// </summary>
        public static object ExportToXls(IPrintable printable, string filePath) {
            return InvokePSMember("ExportToXls", printable, new object[] { filePath });
        }
        public static object ExportToXls(IPrintable printable, string filePath, XlsExportOptions options) {
            return InvokePSMember("ExportToXls", printable, new object[] { filePath, options });
        }
        public static object ExportToXls(IPrintable printable, Stream stream) {
            return InvokePSMember("ExportToXls", printable, new object[] { stream });
        }
        public static object ExportToXls(IPrintable printable, Stream stream, XlsExportOptions options) {
            return InvokePSMember("ExportToXls", printable, new object[] { stream, options });
        }
        public static object ExportToXlsx(IPrintable printable, string filePath) {
            return InvokePSMember("ExportToXlsx", printable, new object[] { filePath });
        }
        public static object ExportToXlsx(IPrintable printable, string filePath, XlsxExportOptions options) {
            return InvokePSMember("ExportToXlsx", printable, new object[] { filePath, options });
        }
        public static object ExportToXlsx(IPrintable printable, Stream stream) {
            return InvokePSMember("ExportToXlsx", printable, new object[] { stream });
        }
        public static object ExportToXlsx(IPrintable printable, Stream stream, XlsxExportOptions options) {
            return InvokePSMember("ExportToXlsx", printable, new object[] { stream, options });
        }
        public static object ExportToImage(IPrintable printable, string filePath) {
            return InvokePSMember("ExportToImage", printable, new object[] { filePath });
        }
        public static object ExportToImage(IPrintable printable, Stream stream) {
            return InvokePSMember("ExportToImage", printable, new object[] { stream });
        }
        public static object ExportToImage(IPrintable printable, string filePath, ImageExportOptions options) {
            return InvokePSMember("ExportToImage", printable, new object[] { filePath, options });
        }
        public static object ExportToImage(IPrintable printable, Stream stream, ImageExportOptions options) {
            return InvokePSMember("ExportToImage", printable, new object[] { stream, options });
        }
        public static object ExportToRtf(IPrintable printable, string filePath) {
            return InvokePSMember("ExportToRtf", printable, new object[] { filePath });
        }
        public static object ExportToRtf(IPrintable printable, Stream stream) {
            return InvokePSMember("ExportToRtf", printable, new object[] { stream });
        }
        public static object ExportToHtml(IPrintable printable, string filePath) {
            return InvokePSMember("ExportToHtml", printable, new object[] { filePath });
        }
        public static object ExportToHtml(IPrintable printable, string filePath, HtmlExportOptions options) {
            return InvokePSMember("ExportToHtml", printable, new object[] { filePath, options });
        }
        public static object ExportToHtml(IPrintable printable, Stream stream) {
            return InvokePSMember("ExportToHtml", printable, new object[] { stream });
        }
        public static object ExportToHtml(IPrintable printable, Stream stream, HtmlExportOptions options) {
            return InvokePSMember("ExportToHtml", printable, new object[] { stream, options });
        }
        public static object ExportToMht(IPrintable printable, string filePath) {
            return InvokePSMember("ExportToMht", printable, new object[] { filePath });
        }
        public static object ExportToMht(IPrintable printable, string filePath, MhtExportOptions options) {
            return InvokePSMember("ExportToMht", printable, new object[] { filePath, options });
        }
        public static object ExportToMht(IPrintable printable, Stream stream, MhtExportOptions options) {
            return InvokePSMember("ExportToMht", printable, new object[] { stream, options });
        }
        public static object ExportToPdf(IPrintable printable, string filePath) {
            return InvokePSMember("ExportToPdf", printable, new object[] { filePath });
        }
        public static object ExportToPdf(IPrintable printable, string filePath, PdfExportOptions options) {
            return InvokePSMember("ExportToPdf", printable, new object[] { filePath, options });
        }
        public static object ExportToPdf(IPrintable printable, Stream stream) {
            return InvokePSMember("ExportToPdf", printable, new object[] { stream });
        }
        public static object ExportToPdf(IPrintable printable, Stream stream, PdfExportOptions options) {
            return InvokePSMember("ExportToPdf", printable, new object[] { stream, options });
        }
        public static object ExportToText(IPrintable printable, string filePath) {
            return InvokePSMember("ExportToText", printable, new object[] { filePath });
        }
        public static object ExportToText(IPrintable printable, string filePath, TextExportOptions options) {
            return InvokePSMember("ExportToText", printable, new object[] { filePath, options });
        }
        public static object ExportToText(IPrintable printable, Stream stream) {
            return InvokePSMember("ExportToText", printable, new object[] { stream });
        }
        public static object ExportToText(IPrintable printable, Stream stream, TextExportOptions options) {
            return InvokePSMember("ExportToText", printable, new object[] { stream, options });
        }
        public static object ExportToCsv(IPrintable printable, string filePath) {
            return InvokePSMember("ExportToCsv", printable, new object[] { filePath });
        }
        public static object ExportToCsv(IPrintable printable, string filePath, CsvExportOptions options) {
            return InvokePSMember("ExportToCsv", printable, new object[] { filePath, options });
        }
        public static object ExportToCsv(IPrintable printable, Stream stream) {
            return InvokePSMember("ExportToCsv", printable, new object[] { stream });
        }
        public static object ExportToCsv(IPrintable printable, Stream stream, CsvExportOptions options) {
            return InvokePSMember("ExportToCsv", printable, new object[] { stream, options });
        }
        /// <summary>
        /// Stores a clone rather than the caller's own instance; null clears the stored settings.
        /// Whatever is stored applies to every link created afterwards.
        /// </summary>
        public static void SetPageSettings(PageSettings newPageSettings) {
            if(newPageSettings == null) {
                pageSettings = null;
                return;
            }
            pageSettings = (PageSettings)newPageSettings.Clone();
        }
        /// <summary>
        /// Creates the link with the background flag set, then calls the named method on the link
        /// itself; no OnEndActivity notification is sent on this path.
        /// </summary>
        protected static object InvokePrintableLinkMember(string memberName, IPrintable printable, object[] args) {
            object result = CreateLink(printable, true);
            if(result != null)
                result.GetType().InvokeMember(memberName, BindingFlags.InvokeMethod, null, result, args);
            return result;
        }
        /// <summary>
        /// Creates the link with the background flag cleared, then invokes the export on the
        /// printing system rather than on the link. OnEndActivity is sent even when no link was
        /// created; the link or null is returned.
        /// </summary>
        static object InvokePSMember(string memberName, IPrintable printable, object[] args) {
            object result = CreateLink(printable, false);
            if(result != null)
                ps.GetType().InvokeMember(memberName, BindingFlags.InvokeMethod, null, ps, args);
            OnEndActivity(printable);
            return result;
        }
        public static object ShowPreview(IPrintable printable) {
            return ShowPreview(printable, false);
        }
        /// <summary>
        /// Takes the look and feel from the printable when it implements ISupportLookAndFeel;
        /// otherwise null is passed on.
        /// </summary>
        public static object ShowPreview(IPrintable printable, bool showRibbonPreview) {
            UserLookAndFeel lookAndFeel = null;
            if(printable is ISupportLookAndFeel)
                lookAndFeel = ((ISupportLookAndFeel)printable).LookAndFeel;
            return ShowPreview(printable, lookAndFeel, showRibbonPreview);
        }
        public static object ShowPreview(IPrintable printable, DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) {
            return ShowPreview(printable, lookAndFeel, false);
        }
        /// <summary>
        /// The flag only chooses which preview method is invoked on the link; the look and feel is
        /// its single argument.
        /// </summary>
        public static object ShowPreview(IPrintable printable, DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel, bool showRibbonPreview) {
            return InvokePrintableLinkMember(showRibbonPreview ? "ShowRibbonPreview" : "ShowPreview", printable, new object[] { lookAndFeel });
        }
        /// <summary>
        /// Builds into a caller-supplied printing system with the background flag cleared, leaving
        /// the shared instance alone and sending no OnEndActivity.
        /// </summary>
        public static object CreateDocument(IPrintable printable, IPrintingSystem ps) {
            return CreateLink(printable, ps, false);
        }
    }
}
