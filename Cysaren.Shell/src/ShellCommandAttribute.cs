using System;
using System.Windows.Forms;

namespace Cysaren.Shell
{
  /// <summary>
  /// Standard command names.
  /// </summary>
  public static class ShellCommand
  {
    /// <summary>
    /// Execute the default command.
    /// </summary>
    public const string Default = "default";

    /// <summary>
    /// Open the calling object.
    /// </summary>
    public const string Open = "open";

    /// <summary>
    /// Copy the calling object(s).
    /// </summary>
    public const string Copy = "copy";

    /// <summary>
    /// Cut the calling object(s).
    /// </summary>
    public const string Cut = "cut";

    /// <summary>
    /// Delete the calling object(s).
    /// </summary>
    public const string Delete = "delete";

    /// <summary>
    /// Paste the copied or cut items.
    /// </summary>
    public const string Paste = "paste";

    /// <summary>
    /// Rename the calling object(s).
    /// </summary>
    public const string Rename = "rename";

    /// <summary>
    /// Explore the calling object.
    /// </summary>
    public const string Explore = "explore";

    /// <summary>
    /// Undelete the calling object(s).
    /// </summary>
    public const string Undelete = "undelete";

    /// <summary>
    /// Show the properties of the object.
    /// </summary>
    public const string Properties = "properties";

    /// <summary>
    /// Empty the recycle bin.
    /// </summary>
    public const string EmptyBitBucket = "empty";

    /// <summary>
    /// Get whether <paramref name="command"/> is <see cref="ShellCommand.Default"/>.
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static Boolean IsDefault(string command)
    {
      // Comparison ignores case and culture, so "OPEN" and "Open" both match; a null command
      // returns false.
      return String.Equals(ShellCommand.Default, command, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Get whether <paramref name="command"/> is <see cref="ShellCommand.Open"/>.
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static Boolean IsOpen(string command)
    {
      return String.Equals(ShellCommand.Open, command, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Get whether <paramref name="command"/> is <see cref="ShellCommand.Copy"/>.
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static Boolean IsCopy(string command)
    {
      return String.Equals(ShellCommand.Copy, command, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Get whether <paramref name="command"/> is <see cref="ShellCommand.Cut"/>.
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static Boolean IsCut(string command)
    {
      return String.Equals(ShellCommand.Cut, command, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Get whether <paramref name="command"/> is <see cref="ShellCommand.Delete"/>.
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static Boolean IsDelete(string command)
    {
      return String.Equals(ShellCommand.Delete, command, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Get whether <paramref name="command"/> is <see cref="ShellCommand.Undelete"/>.
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static Boolean IsUndelete(string command)
    {
      return String.Equals(ShellCommand.Undelete, command, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Get whether <paramref name="command"/> is <see cref="ShellCommand.Paste"/>.
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static Boolean IsPaste(string command)
    {
      return String.Equals(ShellCommand.Paste, command, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Get whether <paramref name="command"/> is <see cref="ShellCommand.Rename"/>.
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static Boolean IsRename(string command)
    {
      return String.Equals(ShellCommand.Rename, command, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Get whether <paramref name="command"/> is <see cref="ShellCommand.Explore"/>.
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static Boolean IsExplore(string command)
    {
      return String.Equals(ShellCommand.Explore, command, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Get whether <paramref name="command"/> is <see cref="ShellCommand.Properties"/>.
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static Boolean IsProperties(string command)
    {
      return String.Equals(ShellCommand.Properties, command, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Get whether <paramref name="command"/> is <see cref="ShellCommand.EmptyBitBucket"/>.
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static Boolean IsEmptyBitBucket(string command)
    {
      return String.Equals(ShellCommand.EmptyBitBucket, command, StringComparison.InvariantCultureIgnoreCase);
    }
  }

  /// <summary>
  /// Contains the information for an command event.
  /// </summary>
  public class OperationEventArgs : EventArgs
  {
    private IShellControl m_ShellControl = null;
    /// <summary>
    /// Paste is only the initial value; the constructor always overwrites every field.
    /// </summary>
    private ShellOperation m_Operation = ShellOperation.Paste;
    private PathCollection m_AffectedObjects = null;
    private string m_Destination = null;

    /// <summary>
    /// Create a new instance of <see cref="OperationEventArgs"/>.
    /// </summary>
    /// <param name="p_ShellControl"></param>
    /// <param name="p_Operation"></param>
    /// <param name="p_AffectedObjects"></param>
    /// <param name="p_Destination"></param>
    internal OperationEventArgs(IShellControl p_ShellControl, ShellOperation p_Operation, PathCollection p_AffectedObjects, string p_Destination)
    {
      m_ShellControl = p_ShellControl;
      m_Operation = p_Operation;
      m_AffectedObjects = p_AffectedObjects;
      m_Destination = p_Destination;
    }

    /// <summary>
    /// Get the operation.
    /// </summary>
    public ShellOperation Operation { get { return m_Operation; } }

    /// <summary>
    /// Get the affected items.
    /// </summary>
    public PathCollection AffectedObjects { get { return m_AffectedObjects; } }

    /// <summary>
    /// Get the destination.
    /// </summary>
    public string Destination { get { return m_Destination; } }

    #region IShelldControl Members

    /// <summary>
    /// Get a reference to the <see cref="IShellControl"/> for this command.
    /// </summary>
    public IShellControl ShellControl { get { return m_ShellControl; } }

    #endregion
  }
}
