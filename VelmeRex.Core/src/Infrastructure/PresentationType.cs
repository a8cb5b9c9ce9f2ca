/*
 * Presentation kinds, chosen through the RequestedPresentation attribute's PresentationType value.
 */
using System.Collections.Generic;

namespace VelmeRex.Core.Infrastructure
{
	public enum PresentationType
	{		
		Stack, // default
		Modal,
		TabSubView
	}

}
