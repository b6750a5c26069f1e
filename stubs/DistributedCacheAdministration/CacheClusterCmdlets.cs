// Stand-in for the cache cluster's administration module: the cluster's configuration is the
// XML file that the environment variable CACHE_CLUSTER_CONFIG names (a missing file is an
// empty cluster), and each cmdlet does its work on that file.
using System;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.ApplicationServer.Caching;

namespace DistributedCacheAdministration
{
    static class CacheCluster
    {
        internal const string RootName = "cacheCluster";
        const string AccountsName = "allowedClientAccounts";

        static string ConfigPath
        {
            // When this variable is unset, Load gives an empty cluster, but Save throws, having no
            // path to write to.
            get { return Environment.GetEnvironmentVariable("CACHE_CLUSTER_CONFIG"); }
        }

        internal static XDocument Load()
        {
            return File.Exists(ConfigPath) ? XDocument.Load(ConfigPath) : new XDocument(new XElement(RootName));
        }

        internal static void Save(XDocument config)
        {
            config.Save(ConfigPath);
        }

        internal static XElement Accounts(XDocument config)
        {
            XElement accounts = config.Root.Element(AccountsName);
            if (accounts == null)
            {
                accounts = new XElement(AccountsName);
                config.Root.Add(accounts);
            }
            return accounts;
        }

        internal static XElement FindAccount(XDocument config, string account)
        {
            return Accounts(config).Elements("account").FirstOrDefault(element => string.Equals((string)element.Attribute("name"), account, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// The cluster is the file that CACHE_CLUSTER_CONFIG names, so there is nothing to select.
    /// </summary>
    [Cmdlet("Use", "CacheCluster")]
    public sealed class UseCacheCluster : Cmdlet
    {
    }

    [Cmdlet("Get", "CacheAllowedClientAccounts")]
    public sealed class GetCacheAllowedClientAccounts : Cmdlet
    {
        protected override void ProcessRecord()
        {
            foreach (XElement account in CacheCluster.Accounts(CacheCluster.Load()).Elements("account"))
            {
                WriteObject((string)account.Attribute("name"));
            }
        }
    }

    [Cmdlet("Grant", "CacheAllowedClientAccount")]
    public sealed class GrantCacheAllowedClientAccount : Cmdlet
    {
        [Parameter]
        public string Account { get; set; }

        [Parameter]
        public SwitchParameter Force { get; set; }

        /// <summary>
        /// Without Force, an account must have the form DOMAIN\name to resolve.
        /// </summary>
        protected override void ProcessRecord()
        {
            XDocument config = CacheCluster.Load();
            if (CacheCluster.FindAccount(config, Account) != null)
            {
                throw new DataCacheException(12028, "The account " + Account + " is already allowed.");
            }
            if (!Force.IsPresent && !Regex.IsMatch(Account, @"^[^\\]+\\[^\\]+$"))
            {
                throw new DataCacheException(12027, "The account " + Account + " could not be resolved.");
            }
            CacheCluster.Accounts(config).Add(new XElement("account", new XAttribute("name", Account)));
            CacheCluster.Save(config);
        }
    }

    [Cmdlet("Revoke", "CacheAllowedClientAccount")]
    public sealed class RevokeCacheAllowedClientAccount : Cmdlet
    {
        [Parameter]
        public string Account { get; set; }

        protected override void ProcessRecord()
        {
            XDocument config = CacheCluster.Load();
            XElement account = CacheCluster.FindAccount(config, Account);
            if (account == null)
            {
                throw new InvalidOperationException("The account " + Account + " is not an allowed client account.");
            }
            account.Remove();
            CacheCluster.Save(config);
        }
    }

    [Cmdlet("Export", "CacheClusterConfig")]
    public sealed class ExportCacheClusterConfig : Cmdlet
    {
        [Parameter]
        public string File { get; set; }

        protected override void ProcessRecord()
        {
            CacheCluster.Load().Save(File);
        }
    }

    /// <summary>
    /// No confirmation is asked here, so Force changes nothing.
    /// </summary>
    [Cmdlet("Import", "CacheClusterConfig")]
    public sealed class ImportCacheClusterConfig : Cmdlet
    {
        [Parameter]
        public string File { get; set; }

        [Parameter]
        public SwitchParameter Force { get; set; }

        protected override void ProcessRecord()
        {
            XDocument config = XDocument.Load(File);
            if (config.Root.Name != CacheCluster.RootName)
            {
                throw new InvalidDataException(File + " is not a cache cluster configuration.");
            }
            CacheCluster.Save(config);
        }
    }
}
