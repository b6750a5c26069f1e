// Stand-in for IIS Manager's client framework (Microsoft.Web.Management.Client) as plain Windows
// Forms: a page is a UserControl, and its service proxies call the provider's service in this
// process. Only the members this project uses, and those the host drives pages through.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.Web.Management.Client.Win32;
using Microsoft.Web.Management.Server;

namespace Microsoft.Web.Management.Client
{
    public sealed class ModuleInfo
    {
        internal ModuleInfo(ModuleService service)
        {
            Service = service;
        }

        internal ModuleService Service { get; private set; }
    }

    public abstract class Module : IServiceProvider
    {
        private IServiceProvider serviceProvider;

        internal ModuleInfo ModuleInfo { get; private set; }

        protected internal virtual void Initialize(IServiceProvider serviceProvider, ModuleInfo moduleInfo)
        {
            this.serviceProvider = serviceProvider;
            ModuleInfo = moduleInfo;
        }

        public object GetService(Type serviceType)
        {
            return serviceProvider.GetService(serviceType);
        }
    }

    public interface IControlPanel
    {
        void RegisterPage(ModulePageInfo pageInfo);
    }

    public sealed class ModulePageInfo
    {
        public ModulePageInfo(Module associatedModule, Type pageType, string title, string description, object smallImage, object largeImage)
        {
            Module = associatedModule;
            PageType = pageType;
            Title = title;
            Description = description;
            SmallImage = smallImage;
            LargeImage = largeImage;
        }

        public Module Module { get; private set; }

        public Type PageType { get; private set; }

        public string Title { get; private set; }

        public string Description { get; private set; }

        public object SmallImage { get; private set; }

        public object LargeImage { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModulePageIdentifierAttribute : Attribute
    {
        public ModulePageIdentifierAttribute(string guid)
        {
        }
    }

    public abstract class ModuleServiceProxy
    {
        internal ModuleService Service { get; set; }

        /// <summary>
        /// Calls the service's method of that name and throws what the service throws, without
        /// the reflection wrappers.
        /// </summary>
        protected object Invoke(string methodName, params object[] parameters)
        {
            try
            {
                return Service.GetType().GetMethod(methodName).Invoke(Service, parameters);
            }
            catch (TargetInvocationException exception)
            {
                Exception inner = exception;
                while (inner is TargetInvocationException)
                {
                    inner = inner.InnerException;
                }
                ExceptionDispatchInfo.Capture(inner).Throw();
                throw;
            }
        }
    }

    public abstract class TaskItem
    {
        protected TaskItem(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    /// <summary>
    /// Calls the public method of its name on the task list that offers it.
    /// </summary>
    public sealed class MethodTaskItem : TaskItem
    {
        /// <summary>
        /// Category, description and image are dropped in this stub and only the method name and
        /// text are kept, unlike the real task item, which keeps them.
        /// </summary>
        public MethodTaskItem(string methodName, string text, string category, string description, Image image) : base(text)
        {
            MethodName = methodName;
        }

        public string MethodName { get; private set; }
    }

    public enum MessageTaskItemType
    {
        Information
    }

    public sealed class MessageTaskItem : TaskItem
    {
        /// <summary>
        /// The message type and category are dropped in this stub, so the item carries only its
        /// text, unlike the real message item, which keeps both.
        /// </summary>
        public MessageTaskItem(MessageTaskItemType messageType, string text, string category) : base(text)
        {
        }
    }

    public abstract class TaskList
    {
        public abstract ICollection GetTaskItems();
    }

    public sealed class TaskListCollection : Collection<TaskList>
    {
    }

    public abstract class ModulePage : UserControl
    {
        private readonly Label progressLabel = new Label { Dock = DockStyle.Top, Visible = false };

        protected ModulePage()
        {
            Controls.Add(progressLabel);
        }

        /// <summary>
        /// Raised by Update, so that the host redraws the page's task panel.
        /// </summary>
        internal event EventHandler TasksChanged;

        public Module Module { get; internal set; }

        public bool InProgress { get; private set; }

        protected internal virtual bool CanRefresh
        {
            get { return false; }
        }

        protected internal virtual TaskListCollection Tasks
        {
            get { return new TaskListCollection(); }
        }

        protected internal virtual void OnActivated(bool initialActivation)
        {
        }

        protected internal new virtual void Refresh()
        {
        }

        protected virtual bool ShowHelp()
        {
            return false;
        }

        protected virtual bool ShowOnlineHelp()
        {
            return false;
        }

        protected override object GetService(Type service)
        {
            return Module.GetService(service);
        }

        protected new void Update()
        {
            if (TasksChanged != null)
            {
                TasksChanged(this, EventArgs.Empty);
            }
        }

        protected ModuleServiceProxy CreateProxy(Type proxyType)
        {
            var proxy = (ModuleServiceProxy)Activator.CreateInstance(proxyType, true);
            proxy.Service = Module.ModuleInfo.Service;
            return proxy;
        }

        protected DialogResult ShowDialog(Form form)
        {
            return ((IManagementUIService)GetService(typeof(IManagementUIService))).ShowDialog(form);
        }

        /// <summary>
        /// Runs doWorkHandler in the background and workCompletedHandler back on this thread,
        /// showing progressText meanwhile; InProgress is true until the task completes.
        /// </summary>
        protected void StartAsyncTask(string progressText, DoWorkEventHandler doWorkHandler, RunWorkerCompletedEventHandler workCompletedHandler)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += doWorkHandler;
            worker.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                InProgress = false;
                progressLabel.Visible = false;
                workCompletedHandler(sender, e);
                Update();
            };
            InProgress = true;
            progressLabel.Text = progressText;
            progressLabel.Visible = true;
            Update();
            worker.RunWorkerAsync();
        }
    }

    public sealed class ModuleListPageGrouping
    {
        /// <summary>
        /// The name is dropped in this stub and only the display text is kept, unlike the real
        /// grouping, which also keeps its name.
        /// </summary>
        public ModuleListPageGrouping(string name, string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    /// <summary>
    /// A page that holds a ListView, with a choice above it of how to group the list.
    /// </summary>
    public abstract class ModuleListPage : ModulePage
    {
        private readonly ComboBox groupByComboBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        protected ModuleListPage()
        {
            ListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
            Controls.Add(groupByComboBox);
            Controls.Add(ListView);
            // Docked last, so the list fills what the choice and the progress text leave.
            ListView.BringToFront();
            groupByComboBox.SelectedIndexChanged += delegate
            {
                Group(groupByComboBox.SelectedIndex > 0 ? Groupings[groupByComboBox.SelectedIndex - 1] : null);
            };
        }

        protected ListView ListView { get; private set; }

        public virtual ModuleListPageGrouping[] Groupings
        {
            get { return new ModuleListPageGrouping[0]; }
        }

        public ModuleListPageGrouping SelectedGrouping { get; private set; }

        protected virtual void InitializeListPage()
        {
        }

        protected virtual ListViewGroup[] GetGroups(ModuleListPageGrouping grouping)
        {
            return null;
        }

        protected virtual void OnGroup(ModuleListPageGrouping grouping)
        {
        }

        /// <summary>
        /// Shows the groups of the grouping, or none for null, and lets the page place its items.
        /// </summary>
        protected void Group(ModuleListPageGrouping grouping)
        {
            SelectedGrouping = grouping;
            ListView.Groups.Clear();
            if (grouping != null)
            {
                ListView.Groups.AddRange(GetGroups(grouping));
            }
            ListView.ShowGroups = grouping != null;
            OnGroup(grouping);
        }

        protected internal override void OnActivated(bool initialActivation)
        {
            if (initialActivation)
            {
                InitializeListPage();
                groupByComboBox.Items.Add("No Grouping");
                foreach (ModuleListPageGrouping grouping in Groupings)
                {
                    groupByComboBox.Items.Add(grouping.Text);
                }
                groupByComboBox.SelectedIndex = 0;
            }
        }
    }
}

namespace Microsoft.Web.Management.Client.Win32
{
    /// <summary>
    /// Messages and dialogs, which the host shows.
    /// </summary>
    public interface IManagementUIService
    {
        DialogResult ShowDialog(Form form);

        void ShowError(Exception exception, string message, string caption, bool isWarning);

        DialogResult ShowMessage(string text, string caption);

        DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
    }
}
