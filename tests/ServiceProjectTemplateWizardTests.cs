/*
 * Drives the service template wizard, created by its type name, through the host's call order,
 * then checks the start settings it wrote onto an empty project.
 */
using System;
using System.Collections.Generic;

using Microsoft.VisualStudio.CommonIDE.TemplateWizard;
using Xunit;

namespace Tests
{
	public class ServiceProjectTemplateWizardTests
	{
		[Fact]
		public void NewServiceProjectStartsAtServiceSvc()
		{
			IWizard wizard = (IWizard)Activator.CreateInstance(Type.GetType("Microsoft.VisualStudio.IndigoTemplates.ServiceProjectTemplateWizard, Microsoft.VisualStudio.IndigoTemplates", true));
			EnvDTE.Project project = new EnvDTE.Project();

			wizard.RunStarted(null, new Dictionary<string, string>(), WizardRunKind.AsNewProject, new object[0]);
			Assert.True(wizard.ShouldAddProjectItem("Web.config"));
			wizard.ProjectFinishedGenerating(project);
			wizard.RunFinished();

			// Item creates a missing property with a null Value, so an unset StartPage fails here
			// instead of throwing.
			Assert.Equal("Service.svc", project.Properties.Item("StartPage").Value);
			Assert.Equal(1, project.Properties.Item("StartAction").Value);
		}
	}
}
