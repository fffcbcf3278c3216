/*
 * Implements IGroupingManager by passing a space and group ID to RvtGroup to fetch that group's
 * family instances.
 */
using System.Collections.Generic;
using TelroFen.Revit.Extentions.InsertElements.Grouping;
using TelroFen.Revit.Extentions.InsertElements.VirtualGrid.Grouping;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;


namespace TelroFen.Revit.Extentions.InsertElements.VirtualGrid {
	public class VirtualGridGroupingManager : IGroupingManager {
		public List<FamilyInstance> GetGroupElementsVG(Space space, string groupID) {
			// Arguments pass through unchanged, so null or unknown IDs behave however RvtGroup
			// handles them.
			return RvtGroup.GetGroupElementsVG(space, groupID);
		}
	}
}
