/*
 * Exercises DocManager's save and open cycle through its events, its file type registration, and
 * MruManager's recent file list. Everything runs against a temporary file and keys under
 * HKEY_CURRENT_USER. xUnit creates a new instance for each test, so each test gets its own key
 * below Root and its own temporary file. Dispose then deletes the file and the whole Root tree.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DocToolkit;
using Microsoft.Win32;
using Xunit;

public class DocToolkitTests : IDisposable
{
    private const string Root = @"Software\DocToolkitTests";
    /// <summary>
    /// A new GUID for each instance keeps different tests' registry values apart.
    /// </summary>
    private readonly string key = Root + @"\" + Guid.NewGuid().ToString("N");
    private readonly string file = Path.GetTempFileName();

    public void Dispose()
    {
        File.Delete(file);
        // Passing false means no exception when Root was never created.
        Registry.CurrentUser.DeleteSubKeyTree(Root, false);
    }

    private DocManager NewManager()
    {
        // RegistryPath points the manager at this test's own key.
        return new DocManager(new DocManagerData { NewDocName = "Untitled.ctm", RegistryPath = key });
    }

    [Fact]
    public void SavedDocumentOpensWithSameValues()
    {
        DocManager writer = NewManager();
        Assert.True(writer.OpenDocument(file));   // empty file, no LoadEvent handler: now has a real name
        writer.SaveEvent += (s, e) =>
        {
            e.Formatter.Serialize(e.SerializationStream, 90);
            e.Formatter.Serialize(e.SerializationStream, "标签");
            e.Formatter.Serialize(e.SerializationStream, true);
        };
        Assert.True(writer.SaveDocument(DocManager.SaveType.Save));

        DocManager reader = NewManager();
        object[] read = null;
        OpenFileEventArgs opened = null;
        int changed = 0;
        // The reader must deserialize the three values in the order the SaveEvent handler wrote
        // them.
        reader.LoadEvent += (s, e) => read = Enumerable.Range(0, 3).Select(i => e.Formatter.Deserialize(e.SerializationStream)).ToArray();
        reader.OpenEvent += (s, e) => opened = e;
        reader.DocChangedEvent += (s, e) => changed++;
        // Opening runs LoadEvent, reports success and the file name through OpenEvent, and raises
        // DocChangedEvent exactly once.
        Assert.True(reader.OpenDocument(file));
        Assert.Equal(new object[] { 90, "标签", true }, read);
        Assert.True(opened.Succeeded);
        Assert.Equal(file, opened.FileName);
        Assert.Equal(1, changed);
    }

    [Fact]
    public void FailedLoadOrSaveReportsFailure()
    {
        DocManager manager = NewManager();
        Assert.True(manager.OpenDocument(file));
        // Setting Error in the handler makes SaveDocument return false.
        manager.SaveEvent += (s, e) => e.Error = true;
        Assert.False(manager.SaveDocument(DocManager.SaveType.Save));

        OpenFileEventArgs opened = null;
        bool error = false;
        manager.LoadEvent += (s, e) =>
        {
            // Neither the temporary file nor the failed save put any data in the file, so
            // BinaryFormatter throws SerializationException. Setting Error then makes OpenDocument
            // return false, and OpenEvent reports the failure.
            try { e.Formatter.Deserialize(e.SerializationStream); }
            catch (SerializationException) { e.Error = true; }
            error = e.Error;
        };
        manager.OpenEvent += (s, e) => opened = e;
        Assert.False(manager.OpenDocument(file));
        Assert.True(error);
        Assert.False(opened.Succeeded);
    }

    [Fact]
    public void RegisteredOpenCommandGivesPathAsThirdQuotedPiece()
    {
        string ext = "t" + Guid.NewGuid().ToString("N").Substring(0, 8), progId = ext + "file";
        DocManager manager = NewManager();
        // Registering the same extension twice must succeed both times.
        Assert.True(manager.RegisterFileType(ext, progId, "PS_PrintFile"));
        Assert.True(manager.RegisterFileType(ext, progId, "PS_PrintFile"));
        using (RegistryKey classes = Registry.CurrentUser.OpenSubKey(@"Software\Classes", true))
        {
            Assert.Equal(progId, classes.OpenSubKey("." + ext).GetValue(""));
            string command = (string)classes.OpenSubKey(progId + @"\shell\open\command").GetValue("");
            // Splitting on quotes also turns the spaces between quoted parts into pieces. For
            // "exe" "%1", the pieces are exe, a space and the path, and the space inside /tmp/a
            // b.ctl stays in one piece only because %1 is quoted.
            string[] para = command.Replace("%1", "/tmp/a b.ctl").Split(new[] { '"' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("/tmp/a b.ctl", para[2]);
            // These keys lie outside Root, so Dispose would not remove them.
            classes.DeleteSubKeyTree("." + ext);
            classes.DeleteSubKeyTree(progId);
        }
    }

    [Fact]
    public void RecentFilesSurviveNewManager()
    {
        MruManager first = new MruManager();
        ToolStripMenuItem item = new ToolStripMenuItem(), parent = new ToolStripMenuItem();
        first.Initialize(new Form(), item, parent, key);
        // An empty list leaves the menu item disabled.
        Assert.False(item.Enabled);
        for (int i = 0; i < 12; i++)
        {
            first.Add("/f" + i);
        }
        first.Add("/F3");
        first.Remove("/f11");

        // A second manager on the same key gets the list back, which shows that Add and Remove
        // store it in the registry. Items read as a 1-based number and the path, newest first.
        MruManager second = new MruManager();
        ToolStripMenuItem item2 = new ToolStripMenuItem();
        second.Initialize(new Form(), item2, new ToolStripMenuItem(), key);
        string clicked = null;
        second.MruOpenEvent += (s, e) => clicked = e.FileName;
        Assert.True(item2.Enabled);
        Assert.Equal(new[] { "1 /F3", "2 /f10", "3 /f9" }, item2.DropDownItems.Cast<ToolStripItem>().Take(3).Select(x => x.Text));
        Assert.Equal(9, item2.DropDownItems.Count);   // /f0,/f1 fell off the 10, /f3 moved up (not added twice), /f11 removed
        Assert.Equal("9 /f2", item2.DropDownItems[8].Text);
        // Clicking the second item raises MruOpenEvent with its path, without the number.
        item2.DropDownItems[1].PerformClick();
        Assert.Equal("/f10", clicked);
    }
}
