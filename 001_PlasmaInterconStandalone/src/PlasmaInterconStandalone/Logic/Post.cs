using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Post.
    /// </summary>
    public class Post
    {
        public Post()
        {
        }

        public Post(List<Data> data, MainViewModel context, string lastFile)
        {
        }

        public void WriteToFile()
        {
            throw new NotImplementedException();
        }
    }
}
