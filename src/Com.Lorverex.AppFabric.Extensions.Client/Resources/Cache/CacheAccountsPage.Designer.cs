namespace Com.Lorverex.AppFabric.Extensions.Client.Resources.Cache {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    class CacheAccountsPage {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CacheAccountsPage() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Com.Lorverex.AppFabric.Extensions.Client.Resources.Cache.CacheAccountsPage", typeof(CacheAccountsPage).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AccountNameLabel {
            get {
                return ResourceManager.GetString("AccountNameLabel", resourceCulture);
            }
        }

        internal static string AccountTypeGroupingText {
            get {
                return ResourceManager.GetString("AccountTypeGroupingText", resourceCulture);
            }
        }

        internal static string AddAccountDialogTitle {
            get {
                return ResourceManager.GetString("AddAccountDialogTitle", resourceCulture);
            }
        }

        internal static string AddAccountExceptionCaption {
            get {
                return ResourceManager.GetString("AddAccountExceptionCaption", resourceCulture);
            }
        }

        internal static string AddAccountExceptionMessage {
            get {
                return ResourceManager.GetString("AddAccountExceptionMessage", resourceCulture);
            }
        }

        internal static string AddAccountResultCaption {
            get {
                return ResourceManager.GetString("AddAccountResultCaption", resourceCulture);
            }
        }

        internal static string AddAccountResultText {
            get {
                return ResourceManager.GetString("AddAccountResultText", resourceCulture);
            }
        }

        internal static string AddAccountTaskItemDescription {
            get {
                return ResourceManager.GetString("AddAccountTaskItemDescription", resourceCulture);
            }
        }

        internal static string AddAccountTaskItemText {
            get {
                return ResourceManager.GetString("AddAccountTaskItemText", resourceCulture);
            }
        }

        internal static string CancelButtonText {
            get {
                return ResourceManager.GetString("CancelButtonText", resourceCulture);
            }
        }

        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        internal static string ForceCheckBoxText {
            get {
                return ResourceManager.GetString("ForceCheckBoxText", resourceCulture);
            }
        }

        internal static string MachineAccountTypeText {
            get {
                return ResourceManager.GetString("MachineAccountTypeText", resourceCulture);
            }
        }

        internal static string MachineAccountsGroupTitle {
            get {
                return ResourceManager.GetString("MachineAccountsGroupTitle", resourceCulture);
            }
        }

        internal static string NameColumnHeader {
            get {
                return ResourceManager.GetString("NameColumnHeader", resourceCulture);
            }
        }

        internal static string NoAccountListedMessage {
            get {
                return ResourceManager.GetString("NoAccountListedMessage", resourceCulture);
            }
        }

        internal static string OkButtonText {
            get {
                return ResourceManager.GetString("OkButtonText", resourceCulture);
            }
        }

        internal static string RemoveAccountExceptionCaption {
            get {
                return ResourceManager.GetString("RemoveAccountExceptionCaption", resourceCulture);
            }
        }

        internal static string RemoveAccountExceptionMessage {
            get {
                return ResourceManager.GetString("RemoveAccountExceptionMessage", resourceCulture);
            }
        }

        internal static string RemoveAccountQuestionCaption {
            get {
                return ResourceManager.GetString("RemoveAccountQuestionCaption", resourceCulture);
            }
        }

        internal static string RemoveAccountQuestionMessage {
            get {
                return ResourceManager.GetString("RemoveAccountQuestionMessage", resourceCulture);
            }
        }

        internal static string RemoveAccountTaskItemDescription {
            get {
                return ResourceManager.GetString("RemoveAccountTaskItemDescription", resourceCulture);
            }
        }

        internal static string RemoveAccountTaskItemText {
            get {
                return ResourceManager.GetString("RemoveAccountTaskItemText", resourceCulture);
            }
        }

        internal static string RetrieveAllowedAccountsExceptionCaption {
            get {
                return ResourceManager.GetString("RetrieveAllowedAccountsExceptionCaption", resourceCulture);
            }
        }

        internal static string RetrieveAllowedAccountsExceptionMessage {
            get {
                return ResourceManager.GetString("RetrieveAllowedAccountsExceptionMessage", resourceCulture);
            }
        }

        internal static string RetrieveAllowedAccountsProgressText {
            get {
                return ResourceManager.GetString("RetrieveAllowedAccountsProgressText", resourceCulture);
            }
        }

        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }

        internal static string TypeColumnHeader {
            get {
                return ResourceManager.GetString("TypeColumnHeader", resourceCulture);
            }
        }

        internal static string UserAccountTypeText {
            get {
                return ResourceManager.GetString("UserAccountTypeText", resourceCulture);
            }
        }

        internal static string UserAccountsGroupTitle {
            get {
                return ResourceManager.GetString("UserAccountsGroupTitle", resourceCulture);
            }
        }

        internal static string WindowsAccountAlreadyPresent {
            get {
                return ResourceManager.GetString("WindowsAccountAlreadyPresent", resourceCulture);
            }
        }

        internal static string WindowsAccountInvalid {
            get {
                return ResourceManager.GetString("WindowsAccountInvalid", resourceCulture);
            }
        }
    }
}
