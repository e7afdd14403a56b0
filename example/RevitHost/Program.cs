/*
 * Example host: does the part Revit plays for the add-in, and no more. It opens the JSON model
 * file given first, starts the add-in (MiroVel.Main.OnStartup, as MiroVel.addin asks) and prints
 * the ribbon it built, or, as Revit does when an add-in fails to start, that it failed and why.
 * Then it creates the command whose full class name is given second, as a click on its button
 * does, runs it on the opened model, prints the result and saves the model to the path given
 * third. Dialog answers (Yes, No, CommandLink1, ...) are read from standard input, one a line,
 * when it is redirected.
 *   dotnet run --project example/RevitHost -- MODEL.json COMMAND-CLASS OUT.json
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

if (args.Length < 3)
{
    Console.WriteLine("usage: RevitHost MODEL.json COMMAND-CLASS OUT.json");
    return 2;
}

var app = new Autodesk.Revit.ApplicationServices.Application();
Document doc = app.OpenDocumentFile(args[0]);
Console.WriteLine($"Opened {doc.PathName}");

var ribbon = new UIControlledApplication();
try
{
    Console.WriteLine($"MiroVel.Main.OnStartup: {new MiroVel.Main().OnStartup(ribbon)}");
}
catch (Exception ex)
{
    Console.WriteLine($"The add-in MiroVel.Main failed to start: {ex.GetType().Name}: {ex.Message}");
}
foreach (string tab in ribbon.GetRibbonTabs())
{
    Console.WriteLine($"Tab '{tab}'");
    foreach (RibbonPanel panel in ribbon.GetRibbonPanels(tab))
    {
        Console.WriteLine($"  Panel '{panel.Name}'");
        foreach (RibbonItem item in panel.GetItems())
        {
            Console.WriteLine($"    {item.GetType().Name} '{item.ItemText}'");
            if (item is PulldownButton pulldown)
                foreach (PushButton button in pulldown.GetItems())
                    Console.WriteLine($"      Button '{button.ItemText}' -> {button.ClassName}");
        }
    }
}

if (Console.IsInputRedirected)
{
    string line;
    while ((line = Console.ReadLine()) != null)
        if (line.Trim().Length > 0)
            TaskDialog.Answers.Enqueue(Enum.Parse<TaskDialogResult>(line.Trim(), true));
}

Type commandType = typeof(MiroVel.Main).Assembly.GetType(args[1]);
if (commandType == null)
{
    Console.WriteLine($"Command class '{args[1]}' was not found in MiroVel.dll.");
    return 1;
}
var command = (IExternalCommand)Activator.CreateInstance(commandType);
var uiApp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
string message = "";
Result result;
try
{
    result = command.Execute(new ExternalCommandData(uiApp), ref message, new ElementSet());
}
catch (Exception ex)
{
    // Revit reports an exception that leaves a command as the command's failure.
    result = Result.Failed;
    message = $"{ex.GetType().Name}: {ex.Message}";
}
Console.WriteLine($"Result: {result}{(string.IsNullOrEmpty(message) ? "" : " - " + message)}");

doc.SaveAs(args[2]);
Console.WriteLine($"Saved {doc.PathName}");
return result == Result.Succeeded ? 0 : 1;
