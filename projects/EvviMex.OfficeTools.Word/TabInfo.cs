using wo = Microsoft.Office.Interop.Word;

namespace EvviMex.OfficeTools.Word
{
	/// <summary>
	/// This class holds infos about any tab.
	/// </summary>
	public class TabInfo
	{
		//·Fields
		/// <summary>
		/// The position starts at the left margin of the document.
		/// </summary>
		public float Position;

		/// <summary>
		/// The tab alignmet
		/// </summary>
		public wo.WdTabAlignment Alignment;
		/// <summary>
		/// The tab leader
		/// </summary>
		public wo.WdTabLeader Leader;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="TabInfo"/> class with default values (0, wdAlignTabLeft, wdTabLeaderSpaces).
		/// </summary>
		public TabInfo()
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="TabInfo"/> class filled with the given values.
		/// </summary>
		/// <param name="position">The position from the left of the document.</param>
		/// <param name="alignment">The alignment.</param>
		/// <param name="leader">The leader.</param>
		public TabInfo(float position, wo.WdTabAlignment alignment, wo.WdTabLeader leader)
		{
			// Position is measured from the left margin of the document.
			this.Position = position;
			this.Alignment = alignment;
			this.Leader = leader;
		}
		#endregion
	}
}
