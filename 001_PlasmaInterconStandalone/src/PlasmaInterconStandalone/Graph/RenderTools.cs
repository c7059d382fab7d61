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
    /// RenderTools.
    /// </summary>
    public class RenderTools
    {
        public void RegisterTool<TKey, TTool>(Func<TKey, TTool> factory)
        {
            throw new NotImplementedException();
        }

        public T GetTool<T>(object key)
        {
            throw new NotImplementedException();
        }
    }
}
