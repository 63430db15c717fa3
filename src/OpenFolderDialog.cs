using System.Windows.Forms;

namespace GarroVex
{
  #region OpenFolderDialog
  /// <summary>
  /// Wraps the folder browser dialog to offer a folder picker.
  /// </summary>
  public class OpenFolderDialog
  {
    #region Fields
    private System.Windows.Forms.FolderBrowserDialog theFolderBrowser;
    #endregion

    #region Constructor
    public OpenFolderDialog()
    {
      theFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
    }
    #endregion

    #region Methods
    /// <summary>
    /// Returns the browser's SelectedPath whatever the dialog result; it stays "" when the user
    /// cancels without choosing.
    /// </summary>
    public string GetFolder()
    {
			theFolderBrowser.ShowDialog(); 

			return theFolderBrowser.SelectedPath;
    }
    #endregion
  }
  #endregion
}
