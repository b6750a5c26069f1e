namespace Com.Lorverex.AppFabric.Extensions.Client.Resources.Cache
{
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    class ConfigBackupPage
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ConfigBackupPage()
        {
        }

        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Com.Lorverex.AppFabric.Extensions.Client.Resources.Cache.ConfigBackupPage", typeof(ConfigBackupPage).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen
        ///   Threads für alle Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string Backup
        {
            get
            {
                return ResourceManager.GetString("Backup", resourceCulture);
            }
        }

        internal static string BackupCacheClusterConfigExceptionCaption
        {
            get
            {
                return ResourceManager.GetString("BackupCacheClusterConfigExceptionCaption", resourceCulture);
            }
        }

        internal static string BackupCacheClusterConfigExceptionMessage
        {
            get
            {
                return ResourceManager.GetString("BackupCacheClusterConfigExceptionMessage", resourceCulture);
            }
        }

        internal static string BackupCacheClusterConfigProgressText
        {
            get
            {
                return ResourceManager.GetString("BackupCacheClusterConfigProgressText", resourceCulture);
            }
        }

        internal static string BackupCompletedDialogCaption
        {
            get
            {
                return ResourceManager.GetString("BackupCompletedDialogCaption", resourceCulture);
            }
        }

        internal static string BackupCompletedDialogMessage
        {
            get
            {
                return ResourceManager.GetString("BackupCompletedDialogMessage", resourceCulture);
            }
        }

        internal static string BackupDescription
        {
            get
            {
                return ResourceManager.GetString("BackupDescription", resourceCulture);
            }
        }

        internal static string Browse
        {
            get
            {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }

        internal static string Description
        {
            get
            {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        internal static string FileNameLabel
        {
            get
            {
                return ResourceManager.GetString("FileNameLabel", resourceCulture);
            }
        }

        internal static string Restore
        {
            get
            {
                return ResourceManager.GetString("Restore", resourceCulture);
            }
        }

        internal static string RestoreCacheClusterConfigExceptionCaption
        {
            get
            {
                return ResourceManager.GetString("RestoreCacheClusterConfigExceptionCaption", resourceCulture);
            }
        }

        internal static string RestoreCacheClusterConfigExceptionMessage
        {
            get
            {
                return ResourceManager.GetString("RestoreCacheClusterConfigExceptionMessage", resourceCulture);
            }
        }

        internal static string RestoreCacheClusterConfigProgressText
        {
            get
            {
                return ResourceManager.GetString("RestoreCacheClusterConfigProgressText", resourceCulture);
            }
        }

        internal static string RestoreCompletedDialogCaption
        {
            get
            {
                return ResourceManager.GetString("RestoreCompletedDialogCaption", resourceCulture);
            }
        }

        internal static string RestoreCompletedDialogMessage
        {
            get
            {
                return ResourceManager.GetString("RestoreCompletedDialogMessage", resourceCulture);
            }
        }

        internal static string RestoreDescription
        {
            get
            {
                return ResourceManager.GetString("RestoreDescription", resourceCulture);
            }
        }

        internal static string Title
        {
            get
            {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
    }
}
