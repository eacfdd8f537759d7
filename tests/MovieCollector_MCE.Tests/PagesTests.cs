/*
 * Checks the add-in's page markup against its assembly by reflection. One test scans the .cs and
 * .mcml files under src for resx URIs and requires each to name a byte array entry of the add-in's
 * Resources. The theory loads four pages from those resources, checks the root is an Mcml element,
 * and for each UI collects the add-in types it creates by their Name. It then follows binding
 * paths such as [Name.Member] through properties and fields, checking each member exists and that
 * an Invoke's attributes match its method's parameter names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace MovieCollector_MCE.Tests
{
    public class PagesTests
    {
        /// <summary>
        /// Static with FlattenHierarchy finds inherited static members too, and NonPublic covers
        /// members the markup reaches that aren't public.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        private static readonly Assembly AddIn = typeof(StartPage).Assembly;
        private static readonly ResourceManager Resources = new ResourceManager("MovieCollector_MCE.Resources", AddIn);

        private static string Src()
        {
            // Climbs from the test output folder to the folder holding
            // src/MovieCollector_MCE.csproj.
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "src", "MovieCollector_MCE.csproj")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "src");
        }

        [Fact]
        public void EveryResxUriOfTheSourceResolves()
        {
            string[] files = Directory.GetFiles(Src(), "*.*", SearchOption.AllDirectories)
                .Where(f => f.EndsWith(".cs") || f.EndsWith(".mcml")).ToArray();
            // The pattern stops at the first character that is not a word character, dot or slash,
            // such as a closing quote.
            List<string> uris = files.SelectMany(f => Regex.Matches(File.ReadAllText(f), @"resx://[\w./]+").Cast<Match>().Select(m => m.Value)).Distinct().ToList();

            // Without this, a scan that found no URIs would pass the loop with nothing checked.
            Assert.Contains("resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Details", uris);
            foreach (string uri in uris)
            {
                string[] parts = uri.Substring("resx://".Length).Split('/');
                // Every URI must point into this one assembly and this resource base name.
                Assert.Equal(new[] { "MovieCollector_MCE", "MovieCollector_MCE.Resources" }, parts.Take(2));
                Assert.True(Resources.GetObject(parts[2]) is byte[], uri);
            }
        }

        [Theory]
        [InlineData("Menu")]
        [InlineData("Movies")]
        [InlineData("Search")]
        [InlineData("Details")]
        public void APageNamesOnlyTypesAndMembersOfTheAddIn(string page)
        {
            XDocument mcml = XDocument.Load(new MemoryStream((byte[])Resources.GetObject(page)));
            Assert.Equal(XName.Get("Mcml", "http://schemas.microsoft.com/2008/mcml"), mcml.Root.Name);

            foreach (XElement ui in mcml.Root.Elements().Where(e => e.Name.LocalName == "UI"))
            {
                // The add-in's types that the UI makes, by the names it gives them.
                Dictionary<string, Type> named = new Dictionary<string, Type>();
                foreach (XElement e in ui.Descendants().Where(e => e.Name.NamespaceName.StartsWith("assembly://MovieCollector_MCE/")))
                {
                    // The namespace URI ends in the CLR namespace, so its last segment plus the
                    // element name gives the full type name.
                    Type type = AddIn.GetType(e.Name.NamespaceName.Split('/').Last() + "." + e.Name.LocalName);
                    Assert.True(type != null, page + ": no type " + e.Name);
                    if (e.Attribute("Name") != null)
                    {
                        named[(string)e.Attribute("Name")] = type;
                    }
                }

                foreach (XAttribute attribute in ui.Descendants().Attributes())
                {
                    // "!prefix:Type" casts are checked only when the prefix maps to the add-in's
                    // assembly.
                    foreach (Match cast in Regex.Matches(attribute.Value, @"!(\w+):(\w+)"))
                    {
                        string ns = attribute.Parent.GetNamespaceOfPrefix(cast.Groups[1].Value).NamespaceName;
                        Assert.True(!ns.StartsWith("assembly://MovieCollector_MCE/") || AddIn.GetType(ns.Split('/').Last() + "." + cast.Groups[2].Value) != null, page + ": no type " + cast.Value);
                    }
                    // A "[" opens a binding path whose first segment is a named object.
                    foreach (Match path in Regex.Matches(attribute.Value, @"\[([\w.]+)"))
                    {
                        string[] members = path.Groups[1].Value.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                        Type type;
                        if (!named.TryGetValue(members[0], out type))
                        {
                            // Paths that don't start with a named add-in object are skipped.
                            continue;
                        }
                        foreach (string member in members.Skip(1))
                        {
                            MemberInfo found = type.GetMember(member, Any).FirstOrDefault();
                            Assert.True(found != null, page + ": " + type.Name + " has no " + member);
                            MethodInfo method = found as MethodInfo;
                            if (method != null && attribute.Name == "Target" && attribute.Parent.Name.LocalName == "Invoke")
                            {
                                // The Invoke's other attributes are the method's parameters.
                                string[] arguments = attribute.Parent.Attributes().Select(a => a.Name.LocalName).Where(n => n != "Target").ToArray();
                                // Both name lists are sorted, so attribute order in the markup
                                // doesn't matter.
                                Assert.Equal(method.GetParameters().Select(p => p.Name).OrderBy(n => n), arguments.OrderBy(n => n));
                            }
                            // Only a property or field gives a type to follow; a method or other
                            // member ends the path.
                            type = found is PropertyInfo ? ((PropertyInfo)found).PropertyType : found is FieldInfo ? ((FieldInfo)found).FieldType : null;
                            if (type == null)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
