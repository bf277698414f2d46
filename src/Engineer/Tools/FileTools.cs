/*
 * Opens a FileStream with the given mode and turns any failure into an error message box and a
 * null result. Callers must check for null and own disposing the stream. Only unexpected errors
 * are written to the debug log.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Engineer.Tools
{
  public static class FileTools
  {
    public static FileStream GetFileStream(string filename, FileMode mode)
    {
      FileStream fs = null;
      try
      {
        fs = new FileStream(filename, mode);
      }
      catch (FileNotFoundException)
      {
        // FileNotFoundException derives from IOException, so this clause must come first. Other
        // IOException types, such as a missing directory, get the corrupted-file message.
        fs = null;
        MessageBox.Show("Unable to load this file, it seems to have been removed.", "File not found",
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      catch (IOException)
      {
        fs = null;
        MessageBox.Show("Unable to load this file, it seems to be corrupted.", "Bad file", MessageBoxButtons.OK,
                       MessageBoxIcon.Error);
      }
      catch (UnauthorizedAccessException)
      {
        fs = null;
        MessageBox.Show("Unable to load this file, access denied. Make sure you have rights to the file.",
                       "No permission", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      catch (Exception e)
      {
        fs = null;
        MessageBox.Show("There was an unknown error opening this file, please try again.", "Uknown error",
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
        EngDebug.WriteLine(e.ToString());
      }
      return fs;
    }      
  }
}
