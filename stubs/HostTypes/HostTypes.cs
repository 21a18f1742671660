// Stand-in for the IDE that loads the template wizard: its wizard interface and, as a plain
// in-memory project, the project types it hands to the wizard. Only the members the wizard and
// its host use are here.
using System.Collections.Generic;

namespace Microsoft.VisualStudio.CommonIDE.TemplateWizard
{
	public enum WizardRunKind
	{
		AsNewProject
	}

	public interface IWizard
	{
		void RunStarted(object application, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams);
		void ProjectFinishedGenerating(EnvDTE.Project project);
		void ProjectItemFinishedGenerating(EnvDTE.ProjectItem projectItem);
		bool ShouldAddProjectItem(string filePath);
		void BeforeOpeningFile(EnvDTE.ProjectItem projectItem);
		void RunFinished();
	}
}

namespace EnvDTE
{
	public class Project
	{
		public Properties Properties = new Properties();
	}

	public class Properties
	{
		private Dictionary<string, Property> properties = new Dictionary<string, Property>();

		public Property Item(string name)
		{
			if (!properties.ContainsKey(name))
				properties[name] = new Property();
			return properties[name];
		}
	}

	public class Property
	{
		public object Value;
	}

	public class ProjectItem
	{
	}
}
