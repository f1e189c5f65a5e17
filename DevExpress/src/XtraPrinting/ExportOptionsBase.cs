namespace DevExpress.XtraPrinting {
	public abstract class ExportOptionsBase {
		protected ExportOptionsBase() { }
		/// <summary>
		/// Copies every option of source through Assign.
		/// </summary>
		protected ExportOptionsBase(ExportOptionsBase source) {
			Assign(source);
		}
		protected internal abstract ExportOptionsBase CloneOptions();
		public abstract void Assign(ExportOptionsBase source);
	}
}
