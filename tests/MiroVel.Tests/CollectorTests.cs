/*
 * Checks what Collector finds once the add-in has taken up a host model that links a copy of the
 * sample model. HostWithLink writes the host and the link into a fresh temp folder. It adds a link
 * instance and three family instances, then runs ExportCommand so that Collector's static state
 * points at the new document. Each test then reads Collector directly rather than the document.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using MiroVel.Core.Commands;
using MiroVel.Service;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MiroVel.Tests
{
    public class CollectorTests
    {
        /// <summary>The sample model with a link to a copy of itself and three fixtures.</summary>
        private static Document HostWithLink()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            string sample = Path.Combine(AppContext.BaseDirectory, "sample-model.json");
            // The link is the unchanged sample, so it holds the same rooms and areas, with the
            // same ids, as the host.
            File.Copy(sample, Path.Combine(folder, "link.json"));
            var model = JObject.Parse(File.ReadAllText(sample));
            var elements = (JArray)model["elements"];
            // The link file is named relative to the host, which is why both files go into the
            // same folder.
            elements.Add(JObject.Parse("{ id: 700, class: 'RevitLinkInstance', category: 'OST_RvtLinks', link: 'link.json' }"));
            elements.Add(JObject.Parse("{ id: 801, class: 'FamilyInstance', category: 'OST_PlumbingFixtures', family: 'bud-wc Floor PAN', type: 'A', room: 101 }"));
            elements.Add(JObject.Parse("{ id: 802, class: 'FamilyInstance', category: 'OST_PlumbingFixtures', family: 'BUD-WC-Basin', type: 'A' }"));
            elements.Add(JObject.Parse("{ id: 803, class: 'FamilyInstance', category: 'OST_Furniture', family: 'FUR-SIT-Bench 1800', type: 'A' }"));
            string host = Path.Combine(folder, "host.json");
            File.WriteAllText(host, model.ToString());
            Document doc = TestModel.Open(host);
            // Both tests read Collector afterwards, so this run must succeed before Collector is
            // queried.
            TestModel.Run(new ExportCommand(), doc);
            return doc;
        }

        [Fact]
        public void RoomsAndAreas_HostRoomsThenHostAreasThenLinkedOnes()
        {
            Document doc = HostWithLink();

            var found = Collector.RoomsAndAreas;

            // The ids repeat because the link is a copy of the host's model: the first four are
            // the host's rooms 101 to 103 and area 201, and the next four are the same ids read
            // from the link.
            Assert.Equal(new[] { 101, 102, 103, 201, 101, 102, 103, 201 }, found.Select(e => e.Id.IntegerValue));
            Assert.All(found.Take(4), e => Assert.Same(doc, e.Document));
            // The linked elements are told apart by the path of the document that owns them, not
            // by their ids.
            Assert.All(found.Skip(4), e => Assert.EndsWith("link.json", e.Document.PathName));
        }

        [Fact]
        public void GetFamilyInstancesObjs_MatchesThreePartNamesInOrderAndShorterNamesWhole()
        {
            HostWithLink();

            // The test expects "BUD-WC-Pan" to match family "bud-wc Floor PAN" (801) regardless of
            // case, but not "BUD-WC-Basin" (802). It expects "Bench", a shorter name, to match
            // "FUR-SIT-Bench 1800" (803). Passing null for the second argument is the case under
            // test.
            var found = Collector.GetFamilyInstancesObjs(new[] { "BUD-WC-Pan", "Bench" }.ToList(), null);

            Assert.Equal(new[] { 801, 803 }, found.Select(f => f.Element_Id));
            // Fixture 801 was given room 101; the expected name includes the trailing space.
            Assert.Equal("Office ", found[0].RoomName);
            Assert.False(found[0].IsLinkedFamily);
        }
    }
}
