using System;

namespace VelmeRex.Core.Infrastructure
{
    /// <summary>
    /// The purpose of this attribute is to connect certain viewmodel properties
    /// with general properties of "Requested views" in "Touch" or similar.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class RequestedPresentation
        : Attribute
    {
        public RequestedPresentation()
        {
        }

        public string Title { get; set; }

        public bool ClearHistory { get; set; }

        public PresentationType PresentationType { get; set; }

        public Section Section { get; set; }
    }
}
