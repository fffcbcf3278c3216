/*
 * In-memory helpers for the smart browser tests: an executor that runs actions at once on the
 * calling thread, a messenger that records messages and answers questions from a field, and a
 * repository that keeps items in a list and counts saves.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using TelroFen.Repository.Repositories.Interfaces;
using TelroFen.Revit.SmartBrowserDock.Common.Executer;
using TelroFen.Revit.SmartBrowserDock.Common.Messaging;

namespace TelroFen.Tests
{
    /// <summary>Runs the action at once with the Revit stand-in's UIApplication.</summary>
    internal class InlineExecutor : IAsyncExecutor
    {
        public void Execute(Action<UIApplication> action) => action(new UIApplication(new Application()));
    }

    /// <summary>Records the messages and answers yes-or-no questions with Answer.</summary>
    internal class RecordingMessenger : IMessenger
    {
        public bool Answer = true;
        public List<string> Messages = new List<string>();
        public void ShowMessage(string message) => Messages.Add(message);
        /// <summary>
        /// Questions are recorded as well, so tests count them together with ordinary messages.
        /// </summary>
        public bool ShowYesNoMessage(string message) { Messages.Add(message); return Answer; }
    }

    /// <summary>Settings kept in memory.</summary>
    internal class MemoryRepository<T> : IRepositoryWithMaybe<T>, IRepository<T>
    {
        public List<T> Items = new List<T>();
        public int Saves;
        public IList<T> Get() => Items;
        /// <summary>
        /// Gives the most recently saved item, or default(T) when nothing is stored.
        /// </summary>
        public T Load() => Items.Count > 0 ? Items[0] : default(T);
        /// <summary>
        /// Moves the item to the front after removing an equal earlier copy, so Load returns the
        /// last saved item; Saves counts every call.
        /// </summary>
        public void Save(T item) { Saves++; Items.Remove(item); Items.Insert(0, item); }
    }
}
