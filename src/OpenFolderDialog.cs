using System.Windows.Forms;

namespace GarroVex
{
  #region OpenFolderDialog
  /// <summary>
  /// Wraps the designer folder browser to offer a folder picker with a typed-path box.
  /// </summary>
  public class OpenFolderDialog : System.Windows.Forms.Design.FolderNameEditor
  {
    #region Fields
    private System.Windows.Forms.Design.FolderNameEditor.FolderBrowser theFolderBrowser;
    #endregion

    #region Constructor
    public OpenFolderDialog()
    {
      theFolderBrowser = new System.Windows.Forms.Design.FolderNameEditor.FolderBrowser();
    }
    #endregion

    #region Methods
    /// <summary>
    /// Returns the browser's DirectoryPath whatever the dialog result, so a caller cannot tell a
    /// cancel from a choice by the return value alone.
    /// </summary>
    public string GetFolder()
    {
			theFolderBrowser.Style=System.Windows.Forms.Design.FolderNameEditor.FolderBrowserStyles.RestrictToFilesystem
				|System.Windows.Forms.Design.FolderNameEditor.FolderBrowserStyles.ShowTextBox;
			theFolderBrowser.ShowDialog(); 

			return theFolderBrowser.DirectoryPath;
    }
    #endregion
  }
  #endregion
}
