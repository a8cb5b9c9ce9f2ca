using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace VelmeRex.Tests
{
    /// <summary>
    /// The Android resources (VelmeRex.Android/Resources and Properties/AndroidManifest.xml) as
    /// Debian's aapt builds them, against what the code of VelmeRex.Android/src names.
    /// </summary>
    [Collection("App")]
    public class AndroidResourcesTests
    {
        private static readonly string Project = Path.Combine(Root(), "VelmeRex.Android");
        private static readonly Lazy<Dictionary<string, HashSet<string>>> R = new(MakeR);
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        /// <summary>The classes of Xamarin's Resource that are not named as in R.</summary>
        private static readonly Dictionary<string, string> Classes = new()
        {
            ["Animation"] = "anim", ["Dimension"] = "dimen", ["Attribute"] = "attr", ["Boolean"] = "bool",
        };

        /// <summary>aapt takes lower-case file names only; Xamarin's designer keeps the names' case.</summary>
        private static readonly string[] FileNamed = { "layout", "drawable", "menu", "anim" };

        /// <summary>The app's Resource.Class.Name (not Android.Resource's).</summary>
        private static readonly Regex Named = new(@"(?<![\w.])(?:VelmeRex\.Android\.)?Resource\.(\w+)\.(\w+)");

        /// <summary>Each Resource.Id in a file, with the type the code takes the view as, if any:
        /// FindViewById&lt;T&gt;(Resource.Id.X) or (T)FindViewById(Resource.Id.X).</summary>
        private static readonly Regex Lookup = new(@"(?:\((?<cast>[\w.:]+)\)\s*(?:\w+\.)*FindViewById\s*\(\s*|FindViewById\s*<(?<type>[\w.:]+)>\s*\(\s*)?(?<![\w.])(?:VelmeRex\.Android\.)?Resource\.Id\.(?<id>\w+)");

        public AndroidResourcesTests(AppFixture app) { }

        /// <summary>
        /// Layouts, drawables, ids, menu, animation, colours, dimension and style that the code names
        /// (Resource.X.Name, and "@drawable/icon", "@style/Theme.Splash" in the activity attributes)
        /// are in the R that aapt makes; aapt itself fails on a name a layout or the manifest refers
        /// to without a resource behind it.
        /// </summary>
        [Fact]
        public void EachResourceTheCodeNamesIsInR()
        {
            var missing = CodeFiles().SelectMany(f => Names(File.ReadAllText(f))).Distinct()
                .Where(n => !R.Value.TryGetValue(n.Class, out var names) || !names.Contains(n.Name)).Select(n => n.Class + "/" + n.Name).ToList();

            Assert.Empty(missing);
        }

        /// <summary>
        /// Each layout a file inflates declares every Resource.Id the file names, as a view of the
        /// type (or a subtype of the type) that the code takes it as.
        /// </summary>
        [Fact]
        public void EachScreensLayoutHasTheViewsItsCodeLooksUp()
        {
            var views = typeof(global::Android.Views.View).Assembly.GetTypes().Where(typeof(global::Android.Views.View).IsAssignableFrom).ToList();
            var problems = new List<string>();
            foreach (var file in CodeFiles())
            {
                var code = File.ReadAllText(file);
                var lookups = Lookup.Matches(code).Select(m => (Id: m.Groups["id"].Value, Type: m.Groups["type"].Value + m.Groups["cast"].Value)).Distinct().ToList();
                foreach (var layout in Named.Matches(code).Where(m => m.Groups[1].Value == "Layout").Select(m => m.Groups[2].Value).Distinct())
                {
                    var path = Path.Combine(Project, "Resources", "layout", layout.ToLowerInvariant() + ".xml");
                    if (!File.Exists(path))
                    {
                        problems.Add($"{layout}: no layout");
                        continue;
                    }
                    var declared = XDocument.Load(path).Descendants().Where(e => e.Attribute(AndroidNs + "id") != null)
                        .ToDictionary(e => e.Attribute(AndroidNs + "id").Value.Split('/').Last(), e => e.Name.LocalName);
                    foreach (var (id, type) in lookups)
                    {
                        if (!declared.TryGetValue(id, out var element))
                            problems.Add($"{layout}: no view {id} for {Path.GetFileName(file)}");
                        else if (!Fits(element, type, views))
                            problems.Add($"{layout}: {id} is a {element}, {Path.GetFileName(file)} takes a {type}");
                    }
                }
            }

            Assert.True(problems.Count == 0, string.Join(Environment.NewLine, problems));
        }

        private static IEnumerable<(string Class, string Name)> Names(string code) =>
            Named.Matches(code).Select(m => (Class: Classes.GetValueOrDefault(m.Groups[1].Value, m.Groups[1].Value.ToLowerInvariant()), Name: m.Groups[2].Value))
                .Concat(Regex.Matches(code, "\"@(\\w+)/([\\w.]+)\"").Select(m => (Class: m.Groups[1].Value, Name: m.Groups[2].Value.Replace('.', '_'))))
                .Select(n => (n.Class, FileNamed.Contains(n.Class) ? n.Name.ToLowerInvariant() : n.Name));

        /// <summary>True when the code takes no type, a type the stand-in has no view of, or a type the element is.</summary>
        private static bool Fits(string element, string type, List<Type> views)
        {
            var wanted = views.Where(t => t.Name == type.Split('.', ':').Last()).ToList();
            var actual = views.FirstOrDefault(t => string.Equals(t.FullName, element, StringComparison.OrdinalIgnoreCase))
                ?? views.FirstOrDefault(t => t.FullName == "Android.Widget." + element || t.FullName == "Android.Views." + element);
            return type.Length == 0 || wanted.Count == 0 || actual != null && wanted.Any(t => t.IsAssignableFrom(actual));
        }

        private static IEnumerable<string> CodeFiles() =>
            Directory.GetFiles(Path.Combine(Project, "src"), "*.cs", SearchOption.AllDirectories)
                .Where(f => !Regex.IsMatch(Path.GetFileName(f), @"^Resource\..*designer\.cs$", RegexOptions.IgnoreCase));

        /// <summary>Runs aapt on the manifest and resources and reads the names of R.java, by class.</summary>
        private static Dictionary<string, HashSet<string>> MakeR()
        {
            const string framework = "/usr/share/android-framework-res/framework-res.apk";
            Assert.True(File.Exists(framework), "android-framework-res is missing: see README, Build and test");
            var gen = Directory.CreateTempSubdirectory("velmerex-r").FullName;
            var start = new ProcessStartInfo("aapt") { RedirectStandardError = true, RedirectStandardOutput = true };
            foreach (var arg in new[] { "package", "-f", "-m", "-J", gen, "-M", Path.Combine(Project, "Properties", "AndroidManifest.xml"),
                                        "-S", Path.Combine(Project, "Resources"), "-I", framework })
                start.ArgumentList.Add(arg);
            Process aapt = null;
            try { aapt = Process.Start(start); }
            catch (Win32Exception) { Assert.Fail("aapt is missing: see README, Build and test"); }
            var errors = aapt.StandardError.ReadToEndAsync();
            aapt.StandardOutput.ReadToEnd();
            aapt.WaitForExit();
            Assert.True(aapt.ExitCode == 0, errors.Result);

            var r = new Dictionary<string, HashSet<string>>();
            var names = new HashSet<string>();
            foreach (var line in File.ReadLines(Directory.GetFiles(gen, "R.java", SearchOption.AllDirectories).Single()))
            {
                var m = Regex.Match(line, @"public static final class (\w+)");
                if (m.Success)
                    r[m.Groups[1].Value] = names = new HashSet<string>();
                else if ((m = Regex.Match(line, @"public static final int (\w+)\s*=")).Success)
                    names.Add(m.Groups[1].Value);
            }
            return r;
        }

        private static string Root()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "VelmeRex.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }
}
