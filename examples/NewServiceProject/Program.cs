using System;
using System.Collections.Generic;

using Microsoft.VisualStudio.CommonIDE.TemplateWizard;

namespace NewServiceProject
{
	// Does the IDE's part when it creates a project from the service template: creates the wizard
	// by its class name, offers it each template item named on the command line, then hands it the
	// generated project.
	public class Program
	{
		public static void Main(string[] args)
		{
			IWizard wizard = (IWizard)Activator.CreateInstance(Type.GetType("Microsoft.VisualStudio.IndigoTemplates.ServiceProjectTemplateWizard, Microsoft.VisualStudio.IndigoTemplates", true));
			wizard.RunStarted(null, new Dictionary<string, string>(), WizardRunKind.AsNewProject, new object[0]);
			foreach (string item in args)
				Console.WriteLine("{0}: {1}", item, wizard.ShouldAddProjectItem(item) ? "kept" : "left out");

			EnvDTE.Project project = new EnvDTE.Project();
			wizard.ProjectFinishedGenerating(project);
			wizard.RunFinished();
			Console.WriteLine("StartPage: {0}", project.Properties.Item("StartPage").Value);
			Console.WriteLine("StartAction: {0}", project.Properties.Item("StartAction").Value);
		}
	}
}
