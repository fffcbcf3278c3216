/*
 * Lists Revit elements in a grid from an element browser, adds combo-box columns taken from
 * mappingColumnData in which each row's element can be linked to candidate elements, and stores
 * the chosen links in the active document. ShowDialog turns CategoryIds into ElementIds and passes
 * them to the browser, then calls ShowDialog2. ShowDialog2 builds the browser rows, wires the grid
 * events, loads the stored mappings (InitializeMappingPersistance) and writes them into the cells
 * (AssignDefaultValues), in that order, before showing the form modally. On OK, buttonOK_Click
 * reads every row's selections back and serializes them. Static fields carry window position, size
 * and splitter distance from one instance to the next within the process.
 */
using TelroFen.Global;
using TelroFen.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Data;
using System.Drawing;
using Ac.Mui;

using Ac.Gui.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelroFen.Revit.Extentions.Utilities;
using TelroFen.Revit.Extentions.Common.Interfaces;
using TelroFen.Revit.Extentions.Common.Controls;
using TelroFen.Revit.Extentions.Common.Controls.DataSerializations;
using TelroFen.Revit.Extentions.Common.Controls.Modify2.Controllers;



namespace TelroFen.Revit.Extentions.MappingUtilities.Forms
{
    public partial class MODIFY2_Mapping : System.Windows.Forms.Form, F1Help
    {
        /// <summary>
        /// Handed to the element browser in ShowDialog2, before the browser builds its rows.
        /// </summary>
        public string BidLibraryLocation;
        /// <summary>
        /// Set only by Adjust View on a modal form, so the caller can tell that close apart from OK
        /// or Cancel.
        /// </summary>
        public FormExitCodes ExitCode;
        /// <summary>
        /// When null, each setup step builds its own ElementInfoControlerModify2. When set, the
        /// same instance is reused and Init is called on it again with the current parameter file
        /// names.
        /// </summary>
        public ElementInfoControlerModify2 FormController;
        /// <summary>
        /// Optional. When set, it is initialised against the browser after the rows exist, and Load
        /// applies its sort filter.
        /// </summary>
        public MultiConfigurationController2 FormMultiConfigurationController;
        /// <summary>
        /// Passed by ref into elementBrowser.Init, which can fill it. A value that is not blank and
        /// not "Default" is added to the window title.
        /// </summary>
        private string selectedCategoriesName = null;
        /// <summary>
        /// Integer category ids. Null means CheckCategories accepts every category, and a non-empty
        /// set is applied to the browser in ShowDialog.
        /// </summary>
        public HashSet<int> CategoryIds = null;
         /// <summary>
         /// Read only by Adjust View on a modal form: true minimises the form instead of closing
         /// it.
         /// </summary>
         public bool MinimizeFormOnAdjustView = false;
        /// <summary>
        /// Each entry supplies one extra grid column (AdditionalColumn) and its candidate elements
        /// (ElementsForColumn). When this is null or empty, no combo cells are built, no defaults
        /// are loaded, and OK reports Cancel.
        /// </summary>
        public List<MappingUtilities.Persistance.MappingColumnData> mappingColumnData { get; set; }


        /// <summary>
        /// Checked on every activation of the form, not only the first.
        /// </summary>
        public bool RefreshActiveViewAfterFormIsActivated = false;


        /// <summary>
        /// Copied onto the controller in GetAgregattedGroups, but only when it has entries.
        /// </summary>
        private List<ParameterInfo> FormDefaultParameters = null;

        /// <summary>
        /// When true, the Shown handler asks the browser to restore its saved state.
        /// </summary>
        public bool RestoreState = false;

        /// <summary>
        /// These four values identify the storage inside the document. They must be set before
        /// ShowDialog2, because InitializeMappingPersistance reads them there.
        /// </summary>
        public string Mapping_SchemaName;
        public string Mapping_FieldName;
        public string Mapping_Documentation;
        public Guid Mapping_Persistance_GUID;
        public string CodeID;

        /// <summary>
        /// Created in InitializeMappingPersistance. OK writes the new mappings through it.
        /// </summary>
        private MappingUtilities.Persistance.MappingProjectInfoPersistance _mappingPersistance;
        /// <summary>
        /// Mappings read once when the dialog opens. They are the source for AssignDefaultValues.
        /// </summary>
        private MappingUtilities.Persistance.MappingInfo _mappingInfo;

        /// <summary>
        /// Set in ShowDialog2. Its active document holds the mapping storage.
        /// </summary>
        Autodesk.Revit.UI.UIApplication uiApp;



        /// <summary>
        /// Static, so every instance in the process shares these values. SaveFormLocation writes
        /// them on closing and SetPosition reads them on Load.
        /// </summary>
        public static int height = 0;
        public static int width = 0;
        /// <summary>
        /// Static like the position fields, so the splitter position also carries over to the next
        /// instance.
        /// </summary>
        static int splitterDistance = 0;
        static int locationX = 0;
        static int locationY = 0;

        /// <summary>
        /// Builds the controls and then replaces their texts with localized strings. Localization
        /// is skipped when DesignMode reports true.
        /// </summary>
        public MODIFY2_Mapping()
        {
            InitializeComponent();

            if (!this.DesignMode)
            {

                Localization.SetControlsText(this);

                // The inner browser is localized on its own, since SetControlsText is given only
                // this form.
                Localization.SetControlText(elementBrowser.bidBrowser);


                // The three buttons get their texts from keys of the same names, overriding the
                // designer texts.
                this.buttonAdjustView.Text = Localization.GetString("buttonAdjustView");
                this.buttonCancel.Text = Localization.GetString("buttonCancel");
                this.buttonOK.Text = Localization.GetString("buttonOK");

            }
        }


        /// <summary>
        /// Shows the mapping dialog with the list of elements and their mapping columns
        /// </summary>
        /// <param name="externaluiApp">Revit UI application</param>
        /// <param name="AllDocuments">Documents to read the elements from</param>
        /// <param name="AllElements">All elements to list</param>
        /// <param name="InitialElements">Currently selected elements</param>
        /// <param name="categorySelectedParameterXmlFile">Selected parameters configuration file</param>
        /// <returns>Dialog Result</returns>
        internal System.Windows.Forms.DialogResult ShowDialog(Autodesk.Revit.UI.UIApplication externaluiApp, List<Autodesk.Revit.DB.Document> AllDocuments, List<ElementInfoCS> AllElements, HashSet<ElementInfoCS> InitialElements, string categorySelectedParameterXmlFile)
        {
            // Runs GetAgregattedGroups first. When FormController is set, this also calls Init on
            // it with the file names.
            GetAgregattedGroups(categorySelectedParameterXmlFile);

#region !!!!!!!!!!!!!!!!!!!!!!!!!!!!! LIST MODIFICATION CONTROLER - KEEP CONFIGURATSION STATIC File

            //List modification controller:
            ElementInfoControlerModify2 controller = null;

            // Same choice as in ShowDialog2: reuse FormController or build a new controller.
            if (FormController == null)
            {
                // The grouping file name is "grouping_" plus the parameter file name, e.g.
                // "walls.xml" gives "grouping_walls.xml".
                controller = new ElementInfoControlerModify2(@"grouping_" + categorySelectedParameterXmlFile, @categorySelectedParameterXmlFile, null);
            }
            else
            {

                controller = FormController;
                controller.Init(@"grouping_" + categorySelectedParameterXmlFile, categorySelectedParameterXmlFile);
            }
#endregion



            TelroFen.Revit.Extentions.Common.Controls.DataSerializations.ElementFilter filter;
            ElementFilterSelected filterSelected;

            // Reads the current filter and the selected filter from the controller's
            // configuration.
            controller.GetFilter(out filter, out filterSelected);



            // Only a non-empty set restricts the browser's categories; null or empty leaves its
            // selection unchanged.
            if (CategoryIds != null && CategoryIds.Count > 0)
            {
                HashSet<Autodesk.Revit.DB.ElementId> categoriesIds = new HashSet<ElementId>();

                foreach (int id in CategoryIds)
                {
                    // An id whose ElementId construction throws is skipped, so the remaining ids
                    // still apply.
                    try
                    {
                        categoriesIds.Add(new ElementId(id));
                    }
                    catch
                    {

                    }
                }

                // Categories are set before ShowDialog2 calls the browser's row-building Init.
                elementBrowser.SetSelectedCategories(AllDocuments, categoriesIds);
            }             

            // ShowDialog2 does the rest of the setup and returns the modal result.
            return ShowDialog2(externaluiApp, AllDocuments, AllElements, InitialElements, categorySelectedParameterXmlFile);
        }


/// <summary>
/// Shows a marquee progress window while the browser builds its rows. The progress window is hidden
/// on both the early-return path and the normal path.
/// </summary>
public DialogResult ShowDialog2(Autodesk.Revit.UI.UIApplication uiApp, 
    List<Autodesk.Revit.DB.Document> allDocuments, 
    List<ElementInfoCS> elements, 
    HashSet < ElementInfoCS > selectedElements, 
    string categorySelectedParametersXmlFile)
            {
            Progress.Show(Localization.GetString("globalCaptionProceedingData"), true);
            Progress.ProgressMargue();


            // Stored for InitializeMappingPersistance, which needs the active document.
            this.uiApp = uiApp;

            // This Init takes only the file name. The overload called further down is the one that
            // builds the element list.
            elementBrowser.Init(categorySelectedParametersXmlFile);

            elementBrowser.BidLibraryLocation = this.BidLibraryLocation;

            IModifyElementsController2 controller;



            #region !!!!!!!!!!!!!!!!!!!!!!!!!!!!! LIST MODIFICATION CONTROLER - KEEP CONFIGURATSION STATIC File

            //List modification controller:
            if (FormController == null)
            {
                // The browser gets its controller before its rows are built, using the same
                // grouping/parameter file pair as ShowDialog.
                elementBrowser.controler = new ElementInfoControlerModify2(@"grouping_" + categorySelectedParametersXmlFile, categorySelectedParametersXmlFile, null);
            }
            else
            {
                elementBrowser.controler = FormController;

                FormController.Init(@"grouping_" + categorySelectedParametersXmlFile, categorySelectedParametersXmlFile);
            }
            #endregion


            // Runs before the row-building Init below. AssignDefaultValues and OK later look these
            // column names up in elementBrowser._dataTable and skip any that are missing.
            if (mappingColumnData != null && mappingColumnData.Count > 0)
            {
                elementBrowser.AdditionalSpecialColumns = mappingColumnData.Select(mCD => mCD.AdditionalColumn).ToList();
            }

#region Init ELEMENT BROWSER ==> Build list containing all element
            // A false result means the list could not be built. The dialog is then never shown and
            // Cancel is returned.
            if (!elementBrowser.Init(uiApp, allDocuments, elements, selectedElements, CategoryIds, true, ref selectedCategoriesName, false))
                {

                    if (Ac.Gui.Forms.Progress.IsShown)
                    {
                    Ac.Gui.Forms.Progress.Hide();
                    }

                    return DialogResult.Cancel;
            }

            // For example, a title "Mapping" with category name "Doors" becomes "Mapping - Doors".
            if (!String.IsNullOrWhiteSpace(selectedCategoriesName) && selectedCategoriesName != "Default")
            {
                this.Text = this.Text + " - " + selectedCategoriesName;
            }
#endregion

            if (Ac.Gui.Forms.Progress.IsShown)
                {
                Ac.Gui.Forms.Progress.Hide();
                }

            // This is FormController or the controller created above, now bound to the browser's
            // rows.
            controller = elementBrowser.controler;

            if (controller != null)
            {
                controller.InitController(ref elementBrowser);
            }


                  
            // Initialised only after the browser holds its rows. Formulas are opened only when a
            // formulas controller exists.
            if (FormMultiConfigurationController != null)
                {

                FormMultiConfigurationController.InitController(ref elementBrowser, true);               


                if (FormMultiConfigurationController._formulasController != null)
                {
                    FormMultiConfigurationController.OpenFormulasByCurrentSelectedParametersFile();
                }

            }



#region Assign event handlers
            //ElementBrowser comboBox column handlers
            elementBrowser.CellFormatting += elementBrowser_CellFormatting;
            // CellFormatting and CellBeginEdit together keep non-editable cells grey and locked,
            // and leave combo cells editable.
            elementBrowser.CellBeginEdit += elementBrowser_CellBeginEdit;

	
            // CellClick and CurrentCellDirtyStateChanged are delegated to DgvUtils helpers for
            // combo-box cells.
            elementBrowser.bidBrowser.dataGridView.CellClick += dataGridView_CellClick;
            elementBrowser.bidBrowser.dataGridView.CurrentCellDirtyStateChanged += dataGridView_CurrentCellDirtyStateChanged;
            // The combo cells are placed row by row, so AssignLinkingElemnts places them again
            // after each rebinding and after each sort.
            elementBrowser.bidBrowser.dataGridView.DataBindingComplete += dataGridView_DataBindingComplete;
            elementBrowser.bidBrowser.dataGridView.Sorted += dataGridView_Sorted;
#endregion


            // Must run before AssignDefaultValues, which reads the _mappingInfo loaded here.
            InitializeMappingPersistance();

            // Fills the mapping columns with previously stored choices before the form appears.
            AssignDefaultValues();


            // Shows the form modally. The result comes from the button handlers.
            return ShowDialog();
      }



        /// <summary>
        /// Opens the existing storage in the active document, or creates it when InitIfExists
        /// returns null.
        /// </summary>
        private void InitializeMappingPersistance()
        {
            _mappingPersistance = MappingUtilities.Persistance.MappingProjectInfoPersistance.InitIfExists(uiApp.ActiveUIDocument.Document, Mapping_SchemaName, Mapping_FieldName, Mapping_Documentation, Mapping_Persistance_GUID);

            if (_mappingPersistance == null)
            {
                _mappingPersistance = MappingUtilities.Persistance.MappingProjectInfoPersistance.InitPersistance(uiApp.ActiveUIDocument.Document, Mapping_SchemaName, Mapping_FieldName, Mapping_Documentation, Mapping_Persistance_GUID);
            }



            // The identifying values are written back in both cases, so the object always carries
            // this form's schema, field, documentation and GUID.
            _mappingPersistance.Mapping_SchemaName = Mapping_SchemaName;
            _mappingPersistance.Mapping_FieldName = Mapping_FieldName;
            _mappingPersistance.Mapping_Documentation = Mapping_Documentation;
            _mappingPersistance.Mapping_Persistance_GUID = Mapping_Persistance_GUID;



            // Read once here. Later changes in the grid do not update _mappingInfo.
            _mappingInfo = _mappingPersistance.GetMappingInfo();
        }



        /// <summary>
        /// For each row whose "AGAElementHid" cell holds an ElementInfoCS, fetches the stored
        /// entries for that element. Each entry goes into the column named by its
        /// MappingColumnName. Entries with a blank name, or naming a column that is no longer in
        /// the table, are skipped.
        /// </summary>
        private void AssignDefaultValues()
        {
            if (elementBrowser._dataTable != null && elementBrowser._dataTable.Rows != null && elementBrowser._dataTable.Rows.Count > 0)
            {
                if (mappingColumnData != null && mappingColumnData.Count > 0)
                {
                    foreach (DataRow row in elementBrowser._dataTable.Rows)
                    {
                        ElementInfoCS eInfo = row["AGAElementHid"] as ElementInfoCS;
                        if (eInfo != null && _mappingInfo != null && !_mappingInfo.MappingElementsInfo.IsNullOrEmptyIList())
                        {                            
                            List<MappingUtilities.Persistance.MappingElementInfo> mapingInfoForElement = _mappingInfo.GetInfoForElement(eInfo);
                            if (mapingInfoForElement != null && mapingInfoForElement.Count > 0)
                            {
                                foreach (MappingUtilities.Persistance.MappingElementInfo eInfo2 in mapingInfoForElement)
                                {
                                    if (!String.IsNullOrWhiteSpace(eInfo2.MappingColumnName) && elementBrowser._dataTable.Columns.Contains(eInfo2.MappingColumnName))
                                    {
                                        // The cell holds the stored MappingElementInfo object
                                        // itself. buttonOK_Click reads cells back as that type.
                                        row[eInfo2.MappingColumnName] = eInfo2;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }




        private void dataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv != null)
            {
                AssignLinkingElemnts(dgv);
            }
        }



        /// <summary>
        /// Rebuilds the combo cells after each data binding completes.
        /// </summary>
        private void dataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv != null)
            {
                AssignLinkingElemnts(dgv);
            }
        }



        /// <summary>
        /// Sorting is followed by the same rebuild as binding.
        /// </summary>
        private void dataGridView_Sorted(object sender, EventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv != null)
            {
                AssignLinkingElemnts(dgv);
            }
        }


        /// <summary>
        /// Handles each mapping column whose name exists in the grid, when the grid has rows and
        /// the column has candidates. The widest FamilyAndType text is measured once per column,
        /// then every row's cell is replaced by a new combo cell bound to that candidate list.
        /// Columns that fail any check keep their current cells.
        /// </summary>
        private void AssignLinkingElemnts(DataGridView dgv)
        {
            if (mappingColumnData != null && mappingColumnData.Count > 0)
            {

                foreach (MappingUtilities.Persistance.MappingColumnData mCN in mappingColumnData)
                {
                    if (dgv.Columns.Contains(mCN.AdditionalColumn.ColumnName) && dgv.Rows != null && dgv.Rows.Count > 0 && mCN.ElementsForColumn != null && mCN.ElementsForColumn.Count > 0)
                    {
                        int dropdownWidth;
                        // The Graphics object is only needed for measuring and is disposed by the
                        // using statement.
                        using (System.Drawing.Graphics graphics = dgv.CreateGraphics())
                            dropdownWidth = GuiControlUtils.GetBiggestWidthFromList(mCN.ElementsForColumn.Select(x => x.FamilyAndType).ToList(), graphics, dgv.Font);

                        foreach (DataGridViewRow dRow in dgv.Rows)
                        {
                            // Each row gets its own cell instance; all rows of one column share
                            // the same data source list.
                            DataGridViewComboBoxCell cb2 = new DataGridViewComboBoxCell();
                            cb2.DataSource = mCN.ElementsForColumn;
                            cb2.DisplayMember = "FamilyAndType";
                            cb2.ValueMember = "MappingElementInfoObject";
                            // Setting the width from the measurement keeps the longest
                            // FamilyAndType text readable in the drop-down.
                            cb2.DropDownWidth = dropdownWidth;

                            dRow.Cells[mCN.AdditionalColumn.ColumnName] = cb2;

                            // The cell is made editable again after replacement; CellFormatting
                            // also keeps combo cells editable.
                            dRow.Cells[mCN.AdditionalColumn.ColumnName].ReadOnly = false;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// This event handler manually raises the CellValueChanged event 
        /// by calling the CommitEdit method. 
        /// </summary>        
        private void dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // The helper commits the edit when a combo cell becomes dirty, so the value lands in
            // the row without leaving the cell.
            DgvUtils.DataGridViewComboBox_CurrentCellDirtyStateChanged(sender, e);
        }


        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Combo-cell click handling is delegated to the DgvUtils helper.
            DgvUtils.DataGridViewComboBox_CellClick(sender, e);
        }

        

        /// <summary>
        /// Cancels the editing field if it's not acaselectedParameterfield
        /// </summary>
        private void elementBrowser_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Combo cells may always be edited. Any other cell is cancelled unless its column name
            // is in the row's "AGAElementHIDParameters" set and the row's element is not ReadOnly.
            // For example, a column "Mark" missing from that set cannot be edited.
            DataGridView dataGridView = (DataGridView)sender;

            if (dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewComboBoxCell)
            {
                return;
            }

                //We cannot edit rows which cannot be edited by Revit
                HashSet<string> acaLinked = (HashSet<string>)dataGridView.Rows[e.RowIndex].Cells["AGAElementHIDParameters"].Value;
                // Both hidden cells are cast directly, so a null value here would throw.
                ElementInfoCS info = (ElementInfoCS)dataGridView.Rows[e.RowIndex].Cells["AGAElementHid"].Value;

                //Info not changeable
                if (!acaLinked.Contains(dataGridView.Columns[e.ColumnIndex].Name) || info.ReadOnly)
                {
                    e.Cancel = true;
                }
        }


        /// <summary>
        /// Sets the background color of the notEditableParameterCells
        /// </summary>
        private void elementBrowser_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

            // Applies the same rule as CellBeginEdit, but only to columns that are not themselves
            // ReadOnly. Such cells are painted light grey and locked. Any exception while reading
            // the row leaves the cell with its default style.
            try
            {
                
                DataGridView dataGridView = (DataGridView)sender;


                if (!(dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewComboBoxCell))
                {

                    //We cannot edit rows which cannot be edited by Revit
                    HashSet<string> acaLinked = (HashSet<string>)dataGridView.Rows[e.RowIndex].Cells["AGAElementHIDParameters"].Value;
                    ElementInfoCS info = (ElementInfoCS)dataGridView.Rows[e.RowIndex].Cells["AGAElementHid"].Value;


                    //Info not changeable
                    if ((!acaLinked.Contains(dataGridView.Columns[e.ColumnIndex].Name) || info.ReadOnly)
                        && !dataGridView.Columns[e.ColumnIndex].ReadOnly)
                    {
                        e.CellStyle.BackColor = System.Drawing.Color.LightGray;
                        dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                    }
                }
                else
                {
                    // Combo cells are unlocked on every formatting pass, even if something else
                    // locked them.
                    dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = false;
                }
            }
            catch
            {
                
            }
        }




        /// <summary>
        /// Returns true when CategoryIds is null, or when every id in categories is found in it. An
        /// empty categories set also gives true. For example, CategoryIds {5, 7} with categories
        /// {5} gives true, and with {5, 9} gives false.
        /// </summary>
        private bool CheckCategories(HashSet<ElementId> categories)
        {
            if (CategoryIds == null)
                return true;

            foreach (ElementId id in categories)
            {
                bool found = false;
                foreach (int intID in CategoryIds)
                {
                    if (intID == id.IntegerValue)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    return false;
            }

            return true;
        }






        /// <summary>
        /// Builds a flag set for the selected filter groups, always starting from COMMON. For
        /// example, Groups {"Host", "Costs"} gives COMMON|HOST|COSTS. getAllGroups adds every flag,
        /// but only inside the loop, so it needs at least one group entry. "Architectural" maps to
        /// ARCH_MEP_ILLUMINATION and "Mechanical" to PLUMBING.
        /// </summary>
        public TelroFen.Global.ElementFieldGroups GetAgregattedGroups(string categorySelectedParametersXmlFile, bool getAllGroups = false)
        {
            //List modification controller:
            ElementInfoControlerModify2 controller = null;
            if (FormController == null)
            {
                controller = new ElementInfoControlerModify2(@"grouping_" + categorySelectedParametersXmlFile, categorySelectedParametersXmlFile, null);
            }
            else
            {
                controller = FormController;
                controller.Init(@"grouping_" + categorySelectedParametersXmlFile, categorySelectedParametersXmlFile);
            }

            // Default parameters are passed on only when there are some; otherwise the controller
            // keeps its own.
            if (FormDefaultParameters != null && FormDefaultParameters.Count > 0)
            {
                controller.FormDefaultParameters = FormDefaultParameters;
            }
            TelroFen.Revit.Extentions.Common.Controls.DataSerializations.ElementFilter filter;
            ElementFilterSelected filterSelected;

            controller.GetFilter(out filter, out filterSelected);



            TelroFen.Global.ElementFieldGroups groupsToGet = ElementFieldGroups.COMMON;

            try
            {
                if (filterSelected != null)
                {
                    foreach (string st in filterSelected.Groups)
                    {
                        if (st == "Architectural" || getAllGroups)
                        {
                            groupsToGet = groupsToGet | ElementFieldGroups.ARCH_MEP_ILLUMINATION;
                        }

                        if (st == "Common")
                        {
                            groupsToGet = groupsToGet | ElementFieldGroups.COMMON;
                        }

                        if (st == "Host" || getAllGroups)
                        {
                            groupsToGet = groupsToGet | ElementFieldGroups.HOST;
                        }

                        if (st == "Mechanical" || getAllGroups)
                        {
                            groupsToGet = groupsToGet | ElementFieldGroups.PLUMBING;
                        }
                        //=> ADDITIONAL GROUPS ==>
                        if (st == "Costs" || getAllGroups)
                        {
                            groupsToGet = groupsToGet | ElementFieldGroups.COSTS;
                        }
                        if (st == "Assembly" || getAllGroups)
                        {
                            groupsToGet = groupsToGet | ElementFieldGroups.ASSEMBLY;
                        }
                    }

                    // With no groups but some fields, the result is replaced by groups derived
                    // from the fields, so COMMON is not forced in that case.
                    if (filterSelected.Groups.Count == 0 && filterSelected.Fields.Count != 0)
                    {
                        groupsToGet = GroupUtils.GetAgregattedGroupsFromFields(filterSelected, filter);
                    }
                }
            }
            catch
            {

            }

            return groupsToGet;
        }



        /// <summary>
        /// With false, the browser's GenericButton1 stays visible but disabled. With true, it is
        /// disposed and exceptions from Dispose are ignored. Nothing happens when the button is
        /// null.
        /// </summary>
        public void DissablePickCategoriesButton(bool destrouButton = false)
        {
            if (elementBrowser.bidBrowser.GenericButton1 != null && !destrouButton)
            {
                elementBrowser.bidBrowser.GenericButton1.Visible = true;
                elementBrowser.bidBrowser.GenericButton1.Enabled = false;
            }
            else if (elementBrowser.bidBrowser.GenericButton1 != null && destrouButton)
            {
                try
                {
                    elementBrowser.bidBrowser.GenericButton1.Dispose();
                }
                catch
                {

                }
            }
        }


        #region Form Event handlers
        /// <summary>
        /// State is restored only after the form is on screen, and only when RestoreState was set.
        /// </summary>
        private void MODIFY2_TEST_Shown(object sender, EventArgs e)
        {
            if (this.RestoreState)
            {
                elementBrowser.RestoreFormState();
            }
        }

        /// <summary>
        /// The saved position is applied first, then the window is forced to Normal state.
        /// </summary>
        private void MODIFY2_TEST_Load(object sender, EventArgs e)
        {
            SetPosition();
            this.WindowState = FormWindowState.Normal;

            if (FormMultiConfigurationController != null && FormMultiConfigurationController.SortFilterController != null)
            {
                FormMultiConfigurationController.SetSortFilter();
            }


        }

        /// <summary>
        /// When the flag is set, each activation, including the return from another window, selects
        /// the listed elements in the project again.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (this.RefreshActiveViewAfterFormIsActivated)
            {
                elementBrowser._bem.SelectElementsInProject(true);
            }

        }


        /// <summary>
        /// Saves placement on every close. The dynamic section-box checkbox value is copied into
        /// the static session variable only when the result is OK.
        /// </summary>
        private void MODIFY2_TEST_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveFormLocation();

            if (elementBrowser != null && elementBrowser._bem != null && elementBrowser._bem.CheckBoxDynamicSectionBox != null && this.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                ElementBrowserModify2.dynamicCheckboxCheckedSessionVar = elementBrowser._bem.CheckBoxDynamicSectionBox.Checked;
            }

            try
            {
                if (elementBrowser != null && elementBrowser.bidBrowser != null && elementBrowser.bidBrowser.CheckBoxInverseTreeDependence != null)
                {
                    // Stores the tree-dependence session value when that checkbox exists; any
                    // exception is ignored.
                    elementBrowser.bidBrowser.SetClashDepenedenceSessionValue();
                }
            }
            catch
            {

            }

        }



        /// <summary>
        /// The browser is told first, then the dialog returns Cancel.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            elementBrowser.ButtonCancelClicked();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }


        /// <summary>
        /// On a modeless form, the browser data is refreshed in place. On a modal form, ExitCode is
        /// set and the form either closes, so the modal call returns with ExitCode set, or is
        /// minimised and stays open.
        /// </summary>
        public void buttonAdjustView_Click(object sender, EventArgs e)
        {

            if (!this.Modal)
            {
                elementBrowser.RefreshDataHEAVY(false, true);
            }
            else
            {
                this.ExitCode = FormExitCodes.ADJUST_VIEW_CLICKED;

                if (!this.MinimizeFormOnAdjustView)
                {
                    this.Close();
                }
                else
                {
                    this.WindowState = FormWindowState.Minimized;
                }
            }
        }



        /// <summary>
        /// Creates one MappingElementInfo per row that has an element and at least one selection;
        /// its mappedTo lists those selections. For example, a row with choices in columns "A" and
        /// "B" yields one entry with two targets. With no rows or no mapping columns, nothing is
        /// stored and Cancel is returned.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (elementBrowser._dataTable != null && elementBrowser._dataTable.Rows != null && elementBrowser._dataTable.Rows.Count > 0 && mappingColumnData != null && mappingColumnData.Count > 0)
                {

                    List<MappingUtilities.Persistance.MappingElementInfo> mappingInfos = new List<MappingUtilities.Persistance.MappingElementInfo>();

                    foreach (DataRow row in elementBrowser._dataTable.Rows)
                    {
                        List<MappingUtilities.Persistance.MappingElementInfo> selectedMappingsForElement = null;

                        foreach (MappingUtilities.Persistance.MappingColumnData mCD in mappingColumnData)
                        {
                            if (elementBrowser._dataTable.Columns.Contains(mCD.AdditionalColumn.ColumnName))
                            {
                                MappingUtilities.Persistance.MappingElementInfo selectedMappingOnColumnForElement = row[mCD.AdditionalColumn.ColumnName] as MappingUtilities.Persistance.MappingElementInfo;
                                
                                if (selectedMappingOnColumnForElement != null)
                                {
                                    if (selectedMappingsForElement == null)
                                    {
                                        selectedMappingsForElement = new List<MappingUtilities.Persistance.MappingElementInfo>();
                                    }

                                    // The column name is stored on the selection so
                                    // AssignDefaultValues can put it back into the same column
                                    // next time.
                                    selectedMappingOnColumnForElement.MappingColumnName = mCD.AdditionalColumn.ColumnName;

                                    selectedMappingsForElement.Add(selectedMappingOnColumnForElement);
                                }
                            }
                        }

                        ElementInfoCS mappedElementInfo = row["AGAElementHid"] as ElementInfoCS;
                        if (selectedMappingsForElement != null && mappedElementInfo != null)
                        {                            
                            MappingUtilities.Persistance.MappingElementInfo mappedElement = MappingUtilities.Persistance.MappingElementInfo.CreateMappingElementInfo(mappedElementInfo);
                            if (mappedElement != null)
                            {
                                mappedElement.mappedTo = selectedMappingsForElement;
                                mappingInfos.Add(mappedElement);
                            }

                        }
                    }



                    // The new MappingInfo holds only the entries built in this pass.
                    MappingUtilities.Persistance.MappingInfo currentMappingInfoToSet = new MappingUtilities.Persistance.MappingInfo(mappingInfos);
                    if (_mappingPersistance != null)
                    {
                        _mappingPersistance.SetMappingInfo(currentMappingInfoToSet);
                        // Serialize is called with false right after the info is set on the
                        // persistence object.
                        _mappingPersistance.Serialize(false);
                    }
                    
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;

                }
                else
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
            }
            catch (Exception ex)
            {
                // Nothing was stored; the user is told why before the dialog reports Cancel.
                MessageBox.Show(this, ex.Message, this.Text);
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            // Close runs on all three paths, after DialogResult is set.
            this.Close();

        }



        /// <summary>
        /// A saved locationX of 0 counts as "nothing saved". In that case the form opens at 100,100
        /// with its designer size, so a window really saved at x = 0 is treated the same way.
        /// </summary>
        void SetPosition()
        {
            if (locationX != 0)
            {
                this.Location = new System.Drawing.Point(locationX, locationY);
                this.Size = new System.Drawing.Size(width, height);



                    try
                    {
                        // The saved splitter distance is applied only after the form has its saved
                        // size. A value the split container rejects is ignored.
                        elementBrowser.bidBrowser.splitContainer1.SplitterDistance = splitterDistance;
                    }
                    catch
                    {
                }

            }
            else
            {
                this.Location = new System.Drawing.Point(100, 100);

            }

        }



        /// <summary>
        /// Captures placement for the next SetPosition. While minimised, Bounds no longer give the
        /// normal window rectangle, so RestoreBounds is used then.
        /// </summary>
        void SaveFormLocation()
        {
            // A form minimised by Adjust View keeps its placement in RestoreBounds.
            System.Drawing.Rectangle bounds = this.WindowState == FormWindowState.Minimized ? this.RestoreBounds : this.Bounds;
            locationX = bounds.X;
            locationY = bounds.Y;
            height = bounds.Height;
            width = bounds.Width;

            try
            {
                // If reading the splitter throws, the previous static value is kept.
                splitterDistance = elementBrowser.bidBrowser.splitContainer1.SplitterDistance;
            }
            catch
            {

            }
        }

        #endregion


        /// <summary>
        /// Opens the shared help for F1, whatever control has focus.
        /// </summary>
        public void OpenHelp(object sender, HelpEventArgs hlpevent)
        {
            TelroFen.Utilities.AppDomainUtils.ConfigAppDomain.ShowHelp();
        }
    }


}
