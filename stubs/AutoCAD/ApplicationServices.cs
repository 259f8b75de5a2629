// Stand-in for AutoCAD's .NET API (documents, command line, Lisp types, geometry): only what SmartLib, its tests and its example call.
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class Document
    {
        public Database Database { get; } = new Database();
        public Editor Editor { get; } = new Editor();
        /// <summary>
        /// No lock is taken here; AutoCAD's LockDocument locks the document until disposed.
        /// </summary>
        public DocumentLock LockDocument() => new DocumentLock();
    }

    public class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; set; } = new Document();   // one blank drawing from the start
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        public void WriteMessage(string message) => Console.Write(message);
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    public enum LispDataType { Text = 5005 }
}

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point3d { }   // Suvar.cs imports this namespace and calls nothing in it
}
