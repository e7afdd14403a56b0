/*
 * Holds the state a WPF view binds to. The constructor keeps the Revit command data, links four
 * commands to their handlers and builds the area object list once. OnPropertyChanged is the only
 * path that tells the view about a change.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MiroVel.Model;
using MiroVel.Model.Report;
using MiroVel.UI.Windows;
using MiroVel.ViewModel;

namespace MiroVel.ViewModel
{
    public partial class MainViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private WindowTableInport _secondaryWindow;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName lets a property setter call this with no argument, and the compiler
        /// supplies the setter's name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call makes raising the event with no subscribers do nothing.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// КОМАНДЫ
        /// ================================================
        /// </summary>

        private ExternalCommandData _commandData = null;
        public MainViewModel(ExternalCommandData commandData)
        {
            // This is stored before the area list is built, so it is already set when
            // AreaObjectsCreator runs.
            _commandData = commandData;

            AutoFillButtonCommand = new Command(AutofillExcute, null);
            CheckingToolButtonCommand = new Command(ExcuteCheckRules, null);
            AreaToolsButtonCommand = new Command(ExcuteAreaTools, null);
            ExportImportSchedulesButtonCommand = new Command(ExcuteExportImportSchedules, null);

            areaObjects = AreaObjectsCreator();
        }

        public Command AutoFillButtonCommand { get; set; }
        public Command CheckingToolButtonCommand { get; set; }
        public Command AreaToolsButtonCommand { get; set; }
        public Command ExportImportSchedulesButtonCommand { get; set; }

        /// <summary>
        /// This is an auto-property that does not call OnPropertyChanged, so replacing the list
        /// later does not notify the view.
        /// </summary>
        public List<AreaObject> areaObjects { get; set; }
    }
}
