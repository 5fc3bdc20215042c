/*
 * Abstracts the OS build, theme, window list and per-window attribute writes, so tests can stand
 * in for the OS.
 */
using System;
using System.Collections.Generic;

namespace MicaForEveryone.Core.Interfaces
{
    public interface IWindowService
    {
        int BuildNumber { get; }
        bool IsDarkMode { get; }
        IEnumerable<IntPtr> GetWindows();
        void SetWindowAttribute(IntPtr window, int attribute, int value);
    }
}
