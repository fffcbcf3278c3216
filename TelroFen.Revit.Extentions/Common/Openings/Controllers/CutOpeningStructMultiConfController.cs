/*
 * Adapts the modeless multi-configuration controller so that the selection-based filter flag is
 * cleared both at construction and on close, where an optional refresh callback runs and the
 * element browser's sort filter is re-applied.
 */
using TelroFen.CommonControls.DataGridUtils.FiltersSorters;
using TelroFen.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls;
using TelroFen.Utilities;
using System;
namespace TelroFen.Revit.Extentions.Common.Openings.Controllers
{
    using System.Windows;
    internal class CutOpeningStructMultiConfController : Modless_MulticonfigurationController
    {
        /// <summary>
        /// Optional hook: on close it is called with an empty string, and its bool result is
        /// ignored.
        /// </summary>
        public Func<string,bool> refreshCallback;
        public CutOpeningStructMultiConfController(string ConfigurationFolder) : base(ConfigurationFolder)
        {
            try
            {
                // Any exception from clearing the flag is discarded, so construction still
                // completes.
                this.SortFilterController.FromSelection = false;  
            }
            catch
            {
                ;
            }  
        }

        public override void CloseDataRefresh()
        {
            if (this.SortFilterController!=null)
            { 
                this.SortFilterController.FromSelection = false;
            }
            try
            {
                if (refreshCallback != null) { refreshCallback("");}
                 
                // Both controllers are null-checked before SetSortFilter runs; any exception from
                // the callback or from this step is swallowed, so the close returns normally.
                if (_elementBrowser.FormMultiConfigurationController != null &&
                    _elementBrowser.FormMultiConfigurationController.SortFilterController != null) {
                    _elementBrowser.FormMultiConfigurationController.SetSortFilter();
                }

            }
            catch
            {
                  ;
            } 
        }
    }
}
