using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// UndoRedo.
    /// </summary>
    public class UndoRedo
    {
        public static bool undoing;

        public static int ValidateUID(List<Data> data, int uid)
        {
            throw new NotImplementedException();
        }

        public static void ValidateAllUID(List<Data> data)
        {
            throw new NotImplementedException();
        }

        public void UpdateUID(int uid)
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        public void RemoveUnusedItems()
        {
            throw new NotImplementedException();
        }

        public void SaveState(List<Data> data)
        {
            throw new NotImplementedException();
        }

        public StackInfo Undo(List<Data> data)
        {
            throw new NotImplementedException();
        }

        public StackInfo Redo(List<Data> data)
        {
            throw new NotImplementedException();
        }

        public void AddToRedoStackAndUpdateValues(StackInfo item, List<Data> current = null)
        {
            throw new NotImplementedException();
        }

        public void AddToUndoStackAndUpdateValues(StackInfo item, List<Data> current = null)
        {
            throw new NotImplementedException();
        }
    }
}
