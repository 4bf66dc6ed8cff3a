/*
 * Finds, orders and instantiates the plug-ins kept as DLLs in the plugins folder under the startup
 * path. LoadPlugins copies a default pluginOrder.xml into place when none exists and sorts the
 * DLLs by the names listed there. It then loads each DLL by its simple name and creates one
 * instance of the first PluginBase subclass found in it. An AssemblyResolve handler, hooked before
 * loading, answers assembly requests from a cache or from DLLs in the startup folder.
 */
using PluginReference;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Xml;

namespace SkySonde_Client
  {
  public static class PluginLoader
    {
    /// <summary>
    /// Null until the first LoadPlugins call, which replaces it with a new list.
    /// </summary>
    public static List<PluginBase> FullPluginList = null;

    /// <summary>
    /// The loaded plug-ins that are enabled, in load order; empty before LoadPlugins.
    /// </summary>
    public static List<PluginBase> EnabledPluginList
      {
      get { return FullPluginList == null ? new List<PluginBase>() : FullPluginList.Where(p => p.Enabled).ToList(); }
      }

    private static List<Assembly> LoadedAssemblies = new List<Assembly>();

    private static Assembly FullPluginLibrary_AssemblyResolve(object sender, ResolveEventArgs args)
      {
      Assembly ass;
      // Matched on the full display name, so a request that differs only in version or key misses
      // the cache and falls through to the file search.
      ass = LoadedAssemblies.Find(s => s.FullName == args.Name);
      if (ass != null)
        {
        return ass;
        }
      // Takes the startup-folder DLL named by the simple name before the first comma. The
      // plugins folder is not searched here.
      string[] LibraryPath = Directory.GetFiles(Application.StartupPath, args.Name.Split(',')[0] + ".dll");
      if (LibraryPath.Length > 0)
        {
        ass = Assembly.LoadFrom(LibraryPath[0]);
        LoadedAssemblies.Add(ass);
        return ass;
        }

      // Returning null lets the runtime report the load failure to the original caller.
      return null;
      }

    private static void CheckFileExistsAndCopy(string filename)
      {
      if (File.Exists(filename) == false)
        {
        FileInfo fi = new FileInfo("pluginDefaults/" + filename);
        // Copies from pluginDefaults, relative to the current directory, without overwriting;
        // LoadPlugins calls this outside its try, so a missing default file throws to its caller.
        fi.CopyTo(filename, false);
        }
      }

    public static void LoadPlugins()
      {
      FullPluginList = new List<PluginBase>();

      // Load dll's in this path
      AppDomain.CurrentDomain.AssemblyResolve += FullPluginLibrary_AssemblyResolve;
      string[] filenames = Directory.GetFiles(Path.Combine(Application.StartupPath, "plugins"), "*.dll");

      CheckFileExistsAndCopy("pluginOrder.xml");

      try
        {
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.Load("pluginOrder.xml");

        //Get list of DLLs; the paths keep their extension, which the ordering and loading below strip once
        List<string> dllPaths = new List<string>();
        foreach (string s in filenames)
          dllPaths.Add(s);

        //Order plugin list
        XmlNodeList nodes = xmldoc.GetElementsByTagName("plugin");
        List<string> sortOrder = new List<string>();
        foreach (XmlNode node in nodes)
          sortOrder.Add(node.FirstChild.Value);

        // Listed names sort by their position in the file, and unlisted ones get int.MaxValue.
        // With order [A, B] and files C, B, A, the keys are MaxValue, 1, 0, giving A, B, C.
        // OrderBy is stable, so unlisted files keep their directory order.
        IEnumerable<string> query = dllPaths.OrderBy(
          f => sortOrder.IndexOf(Path.GetFileNameWithoutExtension(f)) == -1 ? int.MaxValue : sortOrder.IndexOf(Path.GetFileNameWithoutExtension(f))
          );
        filenames = query.ToArray();
        }
      catch (Exception e)
        {
        }

      foreach (string s in filenames)
        {
        // Outside the try below, so an assembly that cannot be resolved ends the loop with an
        // exception to the caller instead of a message box.
        Assembly ass = Assembly.Load(Path.GetFileNameWithoutExtension(s));

        try
          {
          foreach (Type type in ass.GetTypes())
            {
            if (type.IsSubclassOf(typeof(PluginBase)))
              {
              PluginBase newPlugin = (PluginBase)Activator.CreateInstance(type);
              newPlugin.ReoutputCSVMetadataAndRawconfig = FileHelper.ReoutputCSVMetadataAndRawconfig;
              FullPluginList.Add(newPlugin);
              // Stops at the first match, so each DLL contributes at most one plug-in;
              // IsSubclassOf excludes PluginBase itself.
              break;
              }
            }
          }
        catch (Exception e)
          {
          // Reports the failing file and moves on to the next one.
          MessageBox.Show("Error While Loading Plugins:\n" + e.Message + "\nFile: " + s, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
      }
    }
  }
