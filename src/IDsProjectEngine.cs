/*
 * Contract for attaching an executable and property sheets to IDE projects, and for creating
 * module and framework property sheet files.
 */
namespace QuavaNex.VisualStudio.CATSCMBase
{
    using EnvDTE;

    public interface IDsProjectEngine 
    {
        void AssociateExeToPrj(Project proj, string csLinkerOutputValue);

        void AssociateVsPropsToPrj(Project proj, string propertySheet);

        bool CreateModulePropSheetFile(string workspacePath, string csFile, string frameworkName, string moduleName);

        bool CreateFwPropSheetFile(string csFile, string fileHeader);
    }
}
