/*
 * Hooks a service project template into the project wizard: after the project is generated it sets
 * the start page to Service.svc and the start action to 1, and it keeps every template file.
 */
using System.Collections.Generic;

using EnvDTE;

using Microsoft.VisualStudio.CommonIDE.TemplateWizard;

namespace Microsoft.VisualStudio.IndigoTemplates
{
	internal class ServiceProjectTemplateWizard : IWizard
	{
		public ServiceProjectTemplateWizard()
		{
		}

		void IWizard.RunStarted(object application, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
		{
		}
		void IWizard.ProjectFinishedGenerating(EnvDTE.Project project)
		{
			// Runs once the whole project exists, so its properties can be looked up by name here.
			EnvDTE.Property startPage = project.Properties.Item("StartPage");
			startPage.Value = "Service.svc";

			EnvDTE.Property startAction = project.Properties.Item("StartAction");
			startAction.Value = 1;
		}
		void IWizard.ProjectItemFinishedGenerating(EnvDTE.ProjectItem projectItem)
		{
		}
		bool IWizard.ShouldAddProjectItem(string filePath)
		{
			// Returning true for any path means no template file is skipped.
			return true;
		}
		void IWizard.BeforeOpeningFile(EnvDTE.ProjectItem projectItem)
		{
		}
		void IWizard.RunFinished()
		{
		}
	}
}
