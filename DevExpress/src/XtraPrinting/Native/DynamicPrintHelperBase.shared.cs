/*
 * Prints, previews and exports IPrintable components through a printing assembly that is loaded at
 * run time and reached by reflection. The constructor loads the assembly once, and the
 * PrintingSystem getter creates one printing system instance from it and caches it, so every link
 * this helper builds shares that instance. Each operation goes through CreateLink, which makes a
 * new link, copies PageSettings and VerticalContentSplitting onto it, binds it to the shared
 * printing system and the printable, and builds the document. Exports then call the method of the
 * same name on the printing system. Print and ShowPreview call it on the link instead and then
 * notify printables that implement IPrintableEx.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Printing;

using DevExpress.LookAndFeel;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using DevExpress.Data.Utils;

namespace DevExpress.XtraPrinting.Native {
    public class DynamicPrintHelperBase {
        /// <summary>
        /// Stays null when the constructor's load returns null. IsPrintingAvailable and every
        /// public operation check this field.
        /// </summary>
        readonly Assembly printingAssembly;
        /// <summary>
        /// Set on the first successful access to PrintingSystem and reused afterwards, so later
        /// documents are built on the same instance as earlier ones.
        /// </summary>
        PrintingSystemBase ps;
        /// <summary>
        /// Optional. When it is null, ApplyPageSettings returns at once and the link keeps its own
        /// page setup.
        /// </summary>
        PageSettings pageSettings;
        VerticalContentSplitting verticalContentSplitting = VerticalContentSplitting.Smart;

        protected Assembly PrintingAssembly { get { return printingAssembly; } }
        public bool IsPrintingAvailable { get { return PrintingAssembly != null; } }
        public PrintingSystemBase PrintingSystem {
            get {
                // When the assembly is unavailable, this returns null and tries no creation.
                if(!IsPrintingAvailable) return null;
                if (ps == null)
                    ps = (PrintingSystemBase)PrintingAssembly.CreateInstance("DevExpress.XtraPrinting.PrintingSystem");
                return ps;
            }
        }
        public PageSettings PageSettings { get { return pageSettings; } set { pageSettings = value; } }
        public VerticalContentSplitting VerticalContentSplitting { get { return verticalContentSplitting; } set { verticalContentSplitting = value; } }

        public DynamicPrintHelperBase() {
            // The field is readonly, so a helper loads the assembly at most once. A helper whose
            // load failed stays unavailable for its whole life.
            printingAssembly = Helpers.LoadWithPartialName("DevExpress.XtraPrinting, Version=11.1.5.0");
        }
        /// <summary>
        /// Sets the link's page properties through late-bound setters looked up by name, so the
        /// link type must expose every property named here.
        /// </summary>
        protected void ApplyPageSettings(object printableLink) {
            if(PageSettings == null)
                return;
            Type t = printableLink.GetType();
            t.InvokeMember("PaperKind", BindingFlags.SetProperty, null, printableLink, new object[] { PageSettings.PaperSize.Kind });
            // CustomPaperSize is set only for Custom paper with both dimensions non-zero. For
            // example, Custom with width 850 and height 0 still sets PaperKind to Custom but
            // leaves the custom size as it was.
            if((PageSettings.PaperSize.Kind == PaperKind.Custom) && (PageSettings.PaperSize.Width != 0) && (PageSettings.PaperSize.Height != 0))
                t.InvokeMember("CustomPaperSize", BindingFlags.SetProperty, null, printableLink, new object[] { new Size(PageSettings.PaperSize.Width, PageSettings.PaperSize.Height) });
            t.InvokeMember("PaperName", BindingFlags.SetProperty, null, printableLink, new object[] { PageSettings.PaperSize.PaperName });
            t.InvokeMember("Landscape", BindingFlags.SetProperty, null, printableLink, new object[] { PageSettings.Landscape });
            t.InvokeMember("Margins", BindingFlags.SetProperty, null, printableLink, new object[] { PageSettings.Margins });
        }
        /// <summary>
        /// Returns null instead of throwing when the assembly is unavailable or the link type
        /// cannot be instantiated. Callers must handle that null.
        /// </summary>
        public PrintableComponentLinkBase CreateLink(IPrintable printable){
            if(!IsPrintingAvailable) return null;
            PrintableComponentLinkBase link = (PrintableComponentLinkBase)printingAssembly.CreateInstance("DevExpress.XtraPrinting.PrintableComponentLink");
            if(link == null)
                return null;
            // Every setting is applied before CreateDocument, so the built document reflects them.
            // Changing PageSettings or VerticalContentSplitting later affects only links created
            // afterwards.
            ApplyPageSettings(link);
            link.VerticalContentSplitting = this.VerticalContentSplitting;
            // Binds the link to the shared cached printing system, which is why the exports can
            // act on PrintingSystem after CreateLink returns.
            link.PrintingSystemBase = this.PrintingSystem;
            link.Component = printable;
            link.CreateDocument();
            return link;
        }
        /// <summary>
        /// Does nothing when no link could be created, so Print and ShowPreview fail silently when
        /// printing is unavailable.
        /// </summary>
        protected void InvokePrintableLinkMember(string memberName, IPrintable printable, object[] args) {
            ILink link = CreateLink(printable);
            if (link != null)
                InvokeMethod(link, memberName, args);
        }
        /// <summary>
        /// Looks up a public instance method by name. The overload is chosen from the runtime types
        /// of args, and InvokeMember throws when no overload matches.
        /// </summary>
        static object InvokeMethod(object obj, string name, object[] args) {
            System.Type type = obj.GetType();
            return type.InvokeMember(name, System.Reflection.BindingFlags.Public |
          System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance, null, obj, args);
        }
        /// <summary>
        /// Unlike the link path, this throws when the assembly is unavailable. The link is created
        /// only so that its document is built on the shared printing system; apart from the null
        /// check it is not used again.
        /// </summary>
        protected void InvokePSMember(string memberName, IPrintable printable, object[] args) {
            if(!IsPrintingAvailable)
                throw new Exception("XtraPrinting dll is not available.");
            object link = CreateLink(printable);
            if(link != null)
                PrintingSystem.GetType().InvokeMember(memberName, BindingFlags.InvokeMethod, null, PrintingSystem, args);
        }
        /// <summary>
        /// Each export wrapper below passes either the target alone or the target plus an options
        /// object. The wrapper's name must match a method on the printing system, or the call
        /// throws at run time.
        /// </summary>
        public void ExportToXls(IPrintable printable, string filePath) {
            InvokePSMember("ExportToXls", printable, new object[] { filePath } );
        }
        public void ExportToXls(IPrintable printable, string filePath, XlsExportOptions options) {
            InvokePSMember("ExportToXls", printable, new object[] { filePath, options });
        }
        public void ExportToXls(IPrintable printable, Stream stream) {
            InvokePSMember("ExportToXls", printable, new object[] { stream });
        }
        public void ExportToXls(IPrintable printable, Stream stream, XlsExportOptions options) {
            InvokePSMember("ExportToXls", printable, new object[] { stream, options });
        }
        public void ExportToXlsx(IPrintable printable, string filePath) {
            InvokePSMember("ExportToXlsx", printable, new object[] { filePath });
        }
        public void ExportToXlsx(IPrintable printable, string filePath, XlsxExportOptions options) {
            InvokePSMember("ExportToXlsx", printable, new object[] { filePath, options });
        }
        public void ExportToXlsx(IPrintable printable, Stream stream) {
            InvokePSMember("ExportToXlsx", printable, new object[] { stream });
        }
        public void ExportToXlsx(IPrintable printable, Stream stream, XlsxExportOptions options) {
            InvokePSMember("ExportToXlsx", printable, new object[] { stream, options });
        }
        public void ExportToImage(IPrintable printable, string filePath) {
            InvokePSMember("ExportToImage", printable, new object[] { filePath });
        }
        public void ExportToImage(IPrintable printable, Stream stream) {
            InvokePSMember("ExportToImage", printable, new object[] { stream });
        }
        public void ExportToImage(IPrintable printable, string filePath, ImageExportOptions options) {
            InvokePSMember("ExportToImage", printable, new object[] { filePath, options });
        }
        public void ExportToImage(IPrintable printable, Stream stream, ImageExportOptions options) {
            InvokePSMember("ExportToImage", printable, new object[] { stream, options });
        }
        public void ExportToRtf(IPrintable printable, string filePath) {
            InvokePSMember("ExportToRtf", printable, new object[] { filePath });
        }
        public void ExportToRtf(IPrintable printable, Stream stream) {
            InvokePSMember("ExportToRtf", printable, new object[] { stream });
        }
        public void ExportToHtml(IPrintable printable, string filePath) {
            InvokePSMember("ExportToHtml", printable, new object[] { filePath });
        }
        public void ExportToHtml(IPrintable printable, string filePath, HtmlExportOptions options) {
            InvokePSMember("ExportToHtml", printable, new object[] { filePath, options });
        }
        public void ExportToHtml(IPrintable printable, Stream stream) {
            InvokePSMember("ExportToHtml", printable, new object[] { stream });
        }
        public void ExportToHtml(IPrintable printable, Stream stream, HtmlExportOptions options) {
            InvokePSMember("ExportToHtml", printable, new object[] { stream, options });
        }
        public void ExportToMht(IPrintable printable, string filePath) {
            InvokePSMember("ExportToMht", printable, new object[] { filePath });
        }
        public void ExportToMht(IPrintable printable, string filePath, MhtExportOptions options) {
            InvokePSMember("ExportToMht", printable, new object[] { filePath, options });
        }
        public void ExportToMht(IPrintable printable, Stream stream, MhtExportOptions options) {
            InvokePSMember("ExportToMht", printable, new object[] { stream, options });
        }
        public void ExportToPdf(IPrintable printable, string filePath) {
            InvokePSMember("ExportToPdf", printable, new object[] { filePath });
        }
        public void ExportToPdf(IPrintable printable, string filePath, PdfExportOptions options) {
            InvokePSMember("ExportToPdf", printable, new object[] { filePath, options });
        }
        public void ExportToPdf(IPrintable printable, Stream stream) {
            InvokePSMember("ExportToPdf", printable, new object[] { stream });
        }
        public void ExportToPdf(IPrintable printable, Stream stream, PdfExportOptions options) {
            InvokePSMember("ExportToPdf", printable, new object[] { stream, options });
        }
        public void ExportToText(IPrintable printable, string filePath) {
            InvokePSMember("ExportToText", printable, new object[] { filePath });
        }
        public void ExportToText(IPrintable printable, string filePath, TextExportOptions options) {
            InvokePSMember("ExportToText", printable, new object[] { filePath, options });
        }
        public void ExportToText(IPrintable printable, Stream stream) {
            InvokePSMember("ExportToText", printable, new object[] { stream });
        }
        public void ExportToText(IPrintable printable, Stream stream, TextExportOptions options) {
            InvokePSMember("ExportToText", printable, new object[] { stream, options });
        }
        public void ExportToCsv(IPrintable printable, string filePath) {
            InvokePSMember("ExportToCsv", printable, new object[] { filePath });
        }
        public void ExportToCsv(IPrintable printable, string filePath, CsvExportOptions options) {
            InvokePSMember("ExportToCsv", printable, new object[] { filePath, options });
        }
        public void ExportToCsv(IPrintable printable, Stream stream) {
            InvokePSMember("ExportToCsv", printable, new object[] { stream });
        }
        public void ExportToCsv(IPrintable printable, Stream stream, CsvExportOptions options) {
            InvokePSMember("ExportToCsv", printable, new object[] { stream, options });
        }
        /// <summary>
        /// Only printables that implement IPrintableEx are notified. Other printables are left
        /// alone.
        /// </summary>
        static void OnEndActivity(IPrintable printable) {
            if(printable is IPrintableEx)
                ((IPrintableEx)printable).OnEndActivity();
        }
        public void Print(IPrintable printable) {
            // Passes a single empty-string argument to the link's Print method.
            InvokePrintableLinkMember("Print", printable, new object[] { "" } );
            // Runs even when no link was created, because InvokePrintableLinkMember returns
            // silently in that case.
            OnEndActivity(printable);
        }
        public void ShowPreview(IPrintable printable) {
            ShowPreview(printable, false);
        }
        /// <summary>
        /// Uses the printable's own LookAndFeel when it implements ISupportLookAndFeel. Otherwise
        /// null is passed on to the link.
        /// </summary>
        public void ShowPreview(IPrintable printable, bool showRibbonPreview) {
            UserLookAndFeel lf = null;
            if (printable is ISupportLookAndFeel)
                lf = ((ISupportLookAndFeel)printable).LookAndFeel;
            ShowPreview(printable, lf, showRibbonPreview);
        }
        public void ShowPreview(IPrintable printable, UserLookAndFeel lookAndFeel) {
            ShowPreview(printable, lookAndFeel, false);
        }
        public void ShowPreview(IPrintable printable, UserLookAndFeel lookAndFeel, bool showRibbonPreview) {
            // The flag only picks which link method is called by name. Both receive the same
            // single look-and-feel argument, which may be null.
            InvokePrintableLinkMember(showRibbonPreview ? "ShowRibbonPreview" : "ShowPreview", printable, new object[] { lookAndFeel } );
            OnEndActivity(printable);
        }
    }
}
