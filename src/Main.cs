/*
 * Registers the add-in's ribbon entry when Revit starts. OnStartup makes sure a tab and a panel
 * exist, then AddPulldownButtonGroup puts one pulldown holding four push buttons on that panel.
 * Each button names a command class in this same assembly, which Revit loads by that name only
 * when the button is clicked, so no command code runs at startup. OnShutdown has nothing to
 * release.
 */
using Autodesk.Revit.UI;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace MiroVel
{
    /// <summary>
    /// Revit calls OnStartup once when it loads the add-in and OnShutdown when it closes, and
    /// buttons exist only after OnStartup has returned.
    /// </summary>
    public class Main : IExternalApplication
    {
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        public Result OnStartup(UIControlledApplication application)
        {
            string tabName = "Structral Tool";
            string panelName = "Version 1.0";

            // Creating a tab that already exists throws, so any exception here is ignored and the
            // existing tab is used.
            try { application.CreateRibbonTab(tabName); } catch { }

            RibbonPanel panel = null;
            try
            {
                // The tab name is written out again here and must stay equal to tabName so the
                // panel goes onto the tab made above.
                panel = application.CreateRibbonPanel("Structral Tool", panelName);
            }
            catch
            {
                // If creation fails, for example because the panel already exists, an existing
                // panel with the same name is reused; if none matches, panel stays null.
                var panels = application.GetRibbonPanels("Structral Tool");
                foreach (var p in panels)
                {
                    if (p.Name == panelName)
                    {
                        panel = p;
                        break;
                    }
                }
            }

            AddPulldownButtonGroup(panel);

            return Result.Succeeded;
        }

        private ImageSource BmpImageSource(string embeddedPath)
        {
            System.IO.Stream stream = GetType().Assembly.GetManifestResourceStream(embeddedPath);
            BmpBitmapDecoder decoder = new BmpBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            return decoder.Frames[0];
        }

        private ImageSource PngImageSource(string embeddedPath)
        {
            // The path must match the embedded resource's manifest name exactly, in the dotted
            // form used below, and only the first frame of the decoded image is returned.
            System.IO.Stream stream = GetType().Assembly.GetManifestResourceStream(embeddedPath);
            PngBitmapDecoder decoder = new PngBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            return decoder.Frames[0];
        }

        private void AddPulldownButtonGroup(RibbonPanel panel)
        {
            // The first argument is the internal name, which must be unique within the panel; the
            // second is the visible label.
            PulldownButtonData pulldownData = new PulldownButtonData("PulldownGroup1", "BST Plug in Tool");
            pulldownData.ToolTip = "BST Plug in Tool";
            pulldownData.LargeImage = PngImageSource("MiroVel.Resources.logo.png");

            PulldownButton pulldownButton = panel.AddItem(pulldownData) as PulldownButton;

            // Each push button takes a unique internal name, this assembly's file path and the
            // full name of the command class Revit creates on click, so a mistyped class name
            // shows up only when the button is pressed.
            PushButtonData initializeData = new PushButtonData("itemName14", "Intialisation", Assembly.GetExecutingAssembly().Location, "MiroVel.Core.Commands.ExportCommandInitialize");

            // Buttons appear in the pulldown in the order they are added here.
            PushButton initializePushButton = pulldownButton.AddPushButton(initializeData);
            initializePushButton.ToolTip = "Transfer parameters and schedules";

            PushButtonData excelImportData = new PushButtonData("itemName13", "Export/Import Schedules", Assembly.GetExecutingAssembly().Location, "MiroVel.Core.Commands.ExportCommandExcelImport");

            PushButton excelImportPushButton = pulldownButton.AddPushButton(excelImportData);
            excelImportPushButton.ToolTip = "Export/Import schedules for BST Tool's data entry";

            PushButtonData autoMarkData = new PushButtonData("itemName16", "Auto assign objects' mark", Assembly.GetExecutingAssembly().Location, "MiroVel.Core.Commands.AutoMarkCommand");

            PushButton autoMarkPushButton = pulldownButton.AddPushButton(autoMarkData);
            autoMarkPushButton.ToolTip = "Automatically assign value to beam_mark, column_mark, wall_mark and slab_mark";

            //Check rules
            PushButtonData singleButton = new PushButtonData("SmartCheckButton",
                "Check Rules", Assembly.GetExecutingAssembly().Location,
                "MiroVel.Core.Commands.ExportCommandRuleCheck");

            PushButton pushButton = pulldownButton.AddPushButton(singleButton);
            pushButton.ToolTip = "Check structural elements (Beam, Column, Wall, Slab) against validation rules";
        }
    } //end class 1
} //end namespace 1
