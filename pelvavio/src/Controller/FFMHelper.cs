using System;
using System.Collections.Generic;
using pelvavio.Interface;

namespace pelvavio.Controller
{
    /// <summary>
    /// Which files the engine can load, by extension, from the engine's format list.
    /// </summary>
    public class FFMHelper
    {
        private static FFMHelper s_instance;
        private HashSet<string> _extensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private FFMHelper()
        {
            FFMinfo info = ApplicationManager.getInstance().getEngine().createFFMinfo();
            for (int j = 0; info.getFFMext(j) != ""; j++)
                _extensions.Add(info.getFFMext(j));
            info.eraseFFMinfo();
        }

        public static FFMHelper getInstance()
        {
            if (s_instance == null)
                s_instance = new FFMHelper();
            return s_instance;
        }

        /// <summary>ext as FileInfo gives it, with or without the leading dot.</summary>
        public bool CanLoadFile(string ext)
        {
            return _extensions.Contains(ext.TrimStart('.'));
        }
    }
}
