using System;
using System.Diagnostics;
using System.Reflection;

namespace JDELogAnalyzer
{
    class AppInfo
    {
        public static string Title
        {
            get
            {
                // The attribute is fetched again on each get. A missing attribute and one with an
                // empty value both yield string.Empty.
                var attribute = (AssemblyTitleAttribute) Assembly.GetExecutingAssembly()
                    .GetCustomAttribute(typeof(AssemblyTitleAttribute));
                if (attribute != null && !string.IsNullOrEmpty(attribute.Title))
                {
                    return attribute.Title;
                }

                return string.Empty;
            }
        }

        public static string Product
        {
            get
            {
                var attribute = (AssemblyProductAttribute) Assembly.GetExecutingAssembly()
                    .GetCustomAttribute(typeof(AssemblyProductAttribute));
                if (attribute != null && !string.IsNullOrEmpty(attribute.Product))
                {
                    return attribute.Product;
                }

                return string.Empty;
            }
        }

        public static string Description
        {
            get
            {
                var attribute = (AssemblyDescriptionAttribute) Assembly.GetExecutingAssembly()
                    .GetCustomAttribute(typeof(AssemblyDescriptionAttribute));
                if (attribute != null && !string.IsNullOrEmpty(attribute.Description))
                {
                    return attribute.Description;
                }

                return string.Empty;
            }
        }

        public static string Company
        {
            get
            {
                var attribute = (AssemblyCompanyAttribute) Assembly.GetExecutingAssembly()
                    .GetCustomAttribute(typeof(AssemblyCompanyAttribute));
                if (attribute != null && !string.IsNullOrEmpty(attribute.Company))
                {
                    return attribute.Company;
                }

                return string.Empty;
            }
        }

        public static string Copyright
        {
            get
            {
                var attribute = (AssemblyCopyrightAttribute) Assembly.GetExecutingAssembly()
                    .GetCustomAttribute(typeof(AssemblyCopyrightAttribute));
                if (attribute != null && !string.IsNullOrEmpty(attribute.Copyright))
                {
                    return attribute.Copyright;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Reads ProductVersion from the file's version resource rather than from an attribute, so
        /// it can differ from the assembly version. It has no empty-string fallback like the other
        /// properties.
        /// </summary>
        public static string Version => FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location)
            .ProductVersion;
    }
}
