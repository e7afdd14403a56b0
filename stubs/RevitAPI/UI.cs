/*
 * Stand-in for Revit's UI and add-in interfaces (Autodesk.Revit.UI, .UI.Selection, .Attributes),
 * which belong to the host program. The ribbon only records what an add-in builds on it.
 * TaskDialog writes its title and text to standard output; where it asks (Yes/No, command links)
 * it takes the next answer queued in TaskDialog.Answers beforehand and, with none left, answers
 * Cancel. It never waits for input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Automatic, Manual, ReadOnly }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public class Selection
    {
        /// <summary>
        /// This only prints the ids; unlike Revit, nothing becomes selected in a view.
        /// </summary>
        public void SetElementIds(ICollection<ElementId> elementIds) => Console.WriteLine($"[Revit] selects elements {string.Join(", ", elementIds)}");
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Cancelled = 1, Succeeded = 0, Failed = -1 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }

    public class UIApplication
    {
        public UIApplication(ApplicationServices.Application application) { Application = application; }
        public ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; set; }
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
        public Selection.Selection Selection { get; } = new Selection.Selection();
        /// <summary>
        /// This only prints the id; Revit would show the element in a view and zoom to it.
        /// </summary>
        public void ShowElements(Element element) => Console.WriteLine($"[Revit] shows element {element.Id}");
    }

    /// <summary>Type only: the add-in keeps one but never raises it.</summary>
    public class ExternalEvent { }

    public class UIControlledApplication
    {
        internal readonly Dictionary<string, List<RibbonPanel>> Tabs = new Dictionary<string, List<RibbonPanel>>();

        public void CreateRibbonTab(string tabName)
        {
            if (Tabs.ContainsKey(tabName)) throw new ArgumentException($"Tab '{tabName}' exists already.");
            Tabs[tabName] = new List<RibbonPanel>();
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!Tabs.TryGetValue(tabName, out var panels)) throw new ArgumentException($"Tab '{tabName}' does not exist.");
            if (panels.Any(p => p.Name == panelName)) throw new ArgumentException($"Panel '{panelName}' exists already.");
            var panel = new RibbonPanel(panelName);
            panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName) => Tabs.TryGetValue(tabName, out var panels) ? panels.ToList() : new List<RibbonPanel>();
        public IEnumerable<string> GetRibbonTabs() => Tabs.Keys;
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name, string text) { Text = text; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        /// <summary>An image source in Revit; the stand-in keeps whatever it is given.</summary>
        public object LargeImage { get; set; }
    }

    public class PulldownButtonData : RibbonItemData
    {
        public PulldownButtonData(string name, string text) : base(name, text) { }
    }

    public class PushButtonData : RibbonItemData
    {
        /// <summary>
        /// The assembly path is ignored and only the class name is kept; Revit loads the command
        /// class from that assembly when the button is pressed.
        /// </summary>
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            ClassName = className;
        }
        public string ClassName { get; }
    }

    public abstract class RibbonItem
    {
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
    }

    public class PushButton : RibbonItem
    {
        public string ClassName { get; internal set; }
    }

    public class PulldownButton : RibbonItem
    {
        private readonly List<PushButton> _buttons = new List<PushButton>();
        public PushButton AddPushButton(PushButtonData data)
        {
            var button = new PushButton { ItemText = data.Text, ToolTip = data.ToolTip, ClassName = data.ClassName };
            _buttons.Add(button);
            return button;
        }
        public IList<PushButton> GetItems() => _buttons.ToList();
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> _items = new List<RibbonItem>();
        internal RibbonPanel(string name) { Name = name; }
        public string Name { get; }

        public RibbonItem AddItem(RibbonItemData data)
        {
            RibbonItem item = data is PulldownButtonData ? new PulldownButton() : (RibbonItem)new PushButton { ClassName = ((PushButtonData)data).ClassName };
            item.ItemText = data.Text; item.ToolTip = data.ToolTip;
            _items.Add(item);
            return item;
        }
        public IList<RibbonItem> GetItems() => _items.ToList();
    }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }
    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8, CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }
    public enum TaskDialogCommandLinkId { CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    public class TaskDialog
    {
        /// <summary>The answers the host gave beforehand, taken in order by dialogs that ask.</summary>
        public static Queue<TaskDialogResult> Answers { get; } = new Queue<TaskDialogResult>();

        private readonly List<string> _links = new List<string>();

        public TaskDialog(string title) { Title = title; }
        public string Title { get; }
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }
        public TaskDialogResult DefaultButton { get; set; }

        public void AddCommandLink(TaskDialogCommandLinkId id, string text) => _links.Add($"{id}: {text}");

        public TaskDialogResult Show()
        {
            Console.WriteLine($"[TaskDialog] {Title}: {string.Join(" ", new[] { MainInstruction, MainContent }.Where(s => !string.IsNullOrEmpty(s)))}");
            foreach (var link in _links) Console.WriteLine("  " + link);
            // A dialog whose buttons are only Ok or Close does not ask and returns Close, even
            // when Ok is set; in Revit, pressing Ok returns Ok.
            bool asks = _links.Count > 0 || (CommonButtons & ~(TaskDialogCommonButtons.Ok | TaskDialogCommonButtons.Close)) != 0;
            if (!asks) return TaskDialogResult.Close;
            var answer = Answers.Count > 0 ? Answers.Dequeue() : TaskDialogResult.Cancel;
            Console.WriteLine($"  -> {answer}");
            return answer;
        }

        public static TaskDialogResult Show(string title, string mainInstruction) => new TaskDialog(title) { MainInstruction = mainInstruction }.Show();
        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons) =>
            new TaskDialog(title) { MainInstruction = mainInstruction, CommonButtons = buttons }.Show();
    }
}
