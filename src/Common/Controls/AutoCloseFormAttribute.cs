using System;

namespace Mars.Common.Controls
{
    /// <summary>
    /// Marks forms that are closed together, e.g. when the main window hides.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class AutoCloseFormAttribute : Attribute
    {
    }
}
