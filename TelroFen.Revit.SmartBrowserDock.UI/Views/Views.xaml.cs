/*
 * Code-behind for the browser's options, file-information and filter windows and their user
 * controls. Every window runs InitializeComponent and then ViewBinding.Bind. Bind sets the
 * DataContext, lets the view model close the window and forwards Loaded to ViewLoaded. The
 * multi-library options window also hands itself to its view model as ParentWindow. It forwards
 * the closing of two combo box drop-downs to view-model commands.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using TelroFen.Revit.SmartBrowserDock.UI.Base;
    using TelroFen.Revit.SmartBrowserDock.UI.ViewModels;

    /// <summary>
    /// Binds a window to its view model: the view model's Close closes the window, and the
    /// window's Loaded reaches ViewLoaded.
    /// </summary>
    internal static class ViewBinding
    {
        public static void Bind(Window window, ViewModelBase viewModel)
        {
            window.DataContext = viewModel;
            // The close result is ignored: true and false both just close the window.
            Action<bool> close = result => window.Close();
            viewModel.Close += close;
            // Unsubscribing on Closed stops the view model from holding, or trying to close, a
            // window that is already gone.
            window.Closed += (s, e) => viewModel.Close -= close;
            window.Loaded += (s, e) => viewModel.ViewLoaded();
        }
    }

    public partial class OptionsMainView : Window
    {
        public OptionsMainView(OptionsMainViewModel viewModel)
        {
            InitializeComponent();
            // InitializeComponent must come first so the named elements exist before they are
            // bound or used.
            ViewBinding.Bind(this, viewModel);
        }
    }

    public partial class OptionsMultiMainView : Window
    {
        public OptionsMultiMainView(OptionsMainViewMultiModel viewModel)
        {
            InitializeComponent();
            viewModel.ParentWindow = this;
            ViewBinding.Bind(this, viewModel);
            // DropDownClosed fires whenever the list closes, whether or not the choice changed.
            // The command gets the current SelectedItem, which can be null, and Execute is called
            // without asking CanExecute.
            LibraryStorageLocationControl.comboBoxLibraryStorageLocation.DropDownClosed +=
                (s, e) => viewModel.SelectedDirectoryChangedCommand.Execute(((ComboBox)s).SelectedItem);
            LibraryStorageLocationControl.comboboxStorageName.DropDownClosed +=
                (s, e) => viewModel.SelectedStorageChangedCommand.Execute(((ComboBox)s).SelectedItem);
        }
    }

    public partial class LibraryStorageLocationControl : UserControl
    {
        public LibraryStorageLocationControl() { InitializeComponent(); }
    }

    public partial class FamiliesReaderControl : UserControl
    {
        public FamiliesReaderControl() { InitializeComponent(); }
    }

    public partial class ExternalFilesControl : UserControl
    {
        public ExternalFilesControl() { InitializeComponent(); }
    }

    public partial class FileInformationView : Window
    {
        public FileInformationView(FileInformationViewModel viewModel)
        {
            InitializeComponent();
            ViewBinding.Bind(this, viewModel);
        }
    }

    public partial class FileInformationMultiView : Window
    {
        public FileInformationMultiView(FileInformationMultiViewModel viewModel)
        {
            InitializeComponent();
            ViewBinding.Bind(this, viewModel);
        }
    }

    public partial class FilterFactoryListView : Window
    {
        public FilterFactoryListView(FilterFactoryListViewModel viewModel)
        {
            InitializeComponent();
            ViewBinding.Bind(this, viewModel);
        }
    }
}
