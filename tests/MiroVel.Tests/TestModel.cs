using System;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

// The add-in keeps the active document in static fields (ExportCommand.doc, Collector), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MiroVel.Tests
{
    /// <summary>Opens models in the Revit stand-in and hands them to commands as Revit does.</summary>
    internal static class TestModel
    {
        public static Document Open(string path = null)
        {
            string sharedParameters = Path.GetTempFileName();
            var app = new Autodesk.Revit.ApplicationServices.Application { SharedParametersFilename = sharedParameters };
            return app.OpenDocumentFile(path ?? Path.Combine(AppContext.BaseDirectory, "sample-model.json"));
        }

        public static ExternalCommandData CommandData(Document doc) =>
            new ExternalCommandData(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) });

        public static Result Run(IExternalCommand command, Document doc)
        {
            string message = "";
            Result result = command.Execute(CommandData(doc), ref message, new ElementSet());
            Assert.True(result == Result.Succeeded, message);
            return result;
        }
    }
}
