/*
 * Checks the editor's starting state and a full round trip: one widget of every kind is saved by
 * the editor, then read back by both the editor's and the player's level loaders, and each loader
 * must write every saved line out again unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RuckingenurTests
{
    public class EditorTests
    {
        /// <summary>
        /// These are the nineteen toolbox kinds, and their order sets the order of the widget lines
        /// in the saved file.
        /// </summary>
        static readonly string[] Kinds = { "Integrated Circuit", "Circuit Board", "Test Point", "Debug Icon", "Discrete LED", "LED Display",
            "Button", "Switch", "LCD Display", "Text Label", "Click Region", "Project Box", "External Image", "Standard Icon",
            "Standard Part", "Wire", "Trace - Straight", "Trace - Angle", "Trace - Joint" };

        [Fact]
        public void OpensOnANewUntitledLevel()
        {
            using (Edit edit = new Edit())
            {
                Assert.Equal("Untitled Level - Ruckingenur Editor", edit.Form.Text);
                Assert.Empty(edit.Level.WidgetList);
                Assert.Equal("_Level", edit.Get<ComboBox>("widgetList").SelectedItem);
                Assert.Same(edit.Level, edit.Get<PropertyGrid>("propertyGrid").SelectedObject);
            }
        }

        [Fact]
        public void EveryWidgetKindSavedByTheEditorOpensAgainInTheEditorAndThePlayer()
        {
            using (Edit edit = new Edit())
            {
                int i = 0;
                foreach (string kind in Kinds)
                {
                    RuckingenurEditor.Widget w = edit.Form.CreateWidget(kind);
                    // The pre-increment gives the first widget x = 10, y = 21 and display level 1,
                    // and the last x = 190, y = 39 and display level 19, so no two lines match.
                    w.X = 10 * ++i;
                    w.Y = 20 + i;
                    w.DisplayLevel = i;
                }
                edit.Level.Objective = "Find the fault, then mend it";
                edit.Level.Filename = Path.Combine(edit.Folder, "all.ruck");
                // With Filename already set, the save handler writes to that path.
                edit.Call("saveToolStripMenuItem_Click", null, EventArgs.Empty);

                string[] saved = File.ReadAllLines(edit.Level.Filename);
                // The file has 19 widget lines followed by the "_Level" line, at index 19.
                Assert.Equal(20, saved.Length);
                Assert.Equal("_Level;background=;objective=Find the fault, then mend it", saved[19]);

                RuckingenurEditor.Level editorLevel = new RuckingenurEditor.Level();
                Assert.True(editorLevel.Open(edit.Level.Filename));
                RuckingenurPlayer.Level playerLevel = new RuckingenurPlayer.Level();
                Assert.True(playerLevel.Open(edit.Level.Filename));

                // Serialize must reproduce each saved widget line exactly, in the same order, in
                // both programs.
                Assert.Equal(saved.Take(19), editorLevel.WidgetList.Select(w => w.Serialize()));
                Assert.Equal(saved.Take(19), playerLevel.WidgetList.Select(w => w.Serialize()));
                Assert.Equal("Find the fault, then mend it", editorLevel.Objective);
                Assert.Equal("Find the fault, then mend it", playerLevel.Objective);
            }
        }
    }
}
