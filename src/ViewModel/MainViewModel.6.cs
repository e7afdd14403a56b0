using Autodesk.Revit.DB;
using Microsoft.Office.Interop.Excel;
using MiroVel.Model.Calculation;
using MiroVel.Model.Report;
using MiroVel.UI.Windows;
using System.ComponentModel;
using Autodesk.Revit.UI;
using MiroVel.Core.Commands;
using Excel = Microsoft.Office.Interop.Excel;

namespace MiroVel.ViewModel
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
    }
}
