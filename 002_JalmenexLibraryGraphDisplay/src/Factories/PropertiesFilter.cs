/*
 * Reads PropertiesFromTargets.xml, located next to the executing assembly, into a static list of
 * targets. Each target holds named elements, and each element holds named properties.
 * Initialization fills that shared list and then sets the Init flag, and Targets and Init expose
 * this state, so callers check Init or call Initialization before reading Targets. Each call
 * appends to the same list without clearing it, so a second call adds every target again.
 */
using Jalmenex.LibraryGraphDisplay.Classes.XMLClassesForFilter;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using XmlElement = Jalmenex.LibraryGraphDisplay.Classes.XMLClassesForFilter.XmlElement;

namespace Jalmenex.LibraryGraphDisplay.Factories
{
    public static class PropertiesFilter
    {
      public static void Initialization()
      {
          string executablePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
          string pathToConfig = string.Format("{0}\\{1}", executablePath, "PropertiesFromTargets.xml");

         
          XmlDocument document = new XmlDocument();
          // With XmlResolver set to null, Load resolves no external entities or DTDs that the file
          // refers to.
          document.XmlResolver = null;
          document.Load(pathToConfig);
          // Only Target elements directly under a Config root are selected, so a missing or
          // differently named root yields no targets.
          XmlNodeList targets = document.SelectNodes("/Config/Target");
          if (targets != null)
          {
              foreach (XmlNode target in targets)
              {
                  if (target.Name.Equals("Target"))
                  {
                     
                      XmlTarget _target = new XmlTarget();
                      // A Target with no Name attribute makes the indexer return null and throws
                      // here.
                      _target.TargetName = target.Attributes["Name"].Value;
                      // Every child element, and each element inside it, must carry a Name
                      // attribute, or the Attributes lookup throws; other nodes, such as comments,
                      // are skipped.
                      foreach (XmlNode element in target.ChildNodes)
                      {
                          if (element.NodeType != XmlNodeType.Element)
                              continue;
                         
                          XmlElement _element = new XmlElement();
                          _element.ElementName = element.Attributes["Name"].Value;
                          foreach (XmlNode property in element.ChildNodes)
                          {
                              if (property.NodeType != XmlNodeType.Element)
                                  continue;
                              
                              XmlProperty _property = new XmlProperty();
                              _property.PropertyName = property.Attributes["Name"].Value;

                              _element.ElemProperties.Add(_property);
                          }

                          _target.Elements.Add(_element);
                      }
                      _targets.Add(_target);
                  }
              }

          }

          // Init is set even when the file holds no Target elements, while a failing Load throws
          // first and leaves it false.
          _init = true;
      }

      
      private static readonly List<XmlTarget> _targets = new List<XmlTarget>();
      private static bool _init = false;

      public static List<XmlTarget> Targets
      {
          get
          {
              return _targets;
          }
      }

      public static bool Init
      {
          get
          {
              return _init;
          }
      }
    }
}
