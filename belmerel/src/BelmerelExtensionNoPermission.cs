namespace belmerel
{
    using System;

    /// <summary>
    /// Represents errors that occur during Belmerel extension execution.
    /// </summary>
    public class BelmerelExtensionNoPermission : Exception
    {
        /// <summary>
        /// Default initialization of the belmerelExtensionNoPermission class
        /// </summary>
        public BelmerelExtensionNoPermission()
        {
        }
    }
}
