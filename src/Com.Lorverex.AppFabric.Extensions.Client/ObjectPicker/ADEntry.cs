/*
 * Builds a display name of the form "domain\element" from an ADSI path. Assigning UPN re-parses
 * the path with ActiveDs Pathname and refreshes Name, so Name stays null until UPN has been set at
 * least once. Class is stored independently and plays no part in Name.
 */
using System.Globalization;
using ActiveDs;

namespace Com.Lorverex.AppFabric.Extensions.Client.ObjectPicker
{
    public sealed class ADEntry
    {
        /// <summary>
        /// Gets the class.
        /// </summary>
        /// <value>The class.</value>
        public string Class { get; set; }


        private string name;
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get { return name; } }


        private string upn;

        /// <summary>
        /// Gets or sets the upn.
        /// </summary>
        /// <value>The upn.</value>
        public string UPN
        {
            get { return upn; }
            set
            {
                upn = value;
                SetName();
            }
        }


        private void SetName()
        {
            // The second argument to Set selects how the string is parsed. Element 0 is always the
            // part after the backslash in the result.
            var aPN = (IAdsPathname)new Pathname();
            aPN.Set(upn, 1);

            string computerName = aPN.GetElement(0);
            int numElements = aPN.GetNumElements();
            string groupDomain = string.Empty;
            // The count picks where the prefix comes from: with 1 element Retrieve supplies it;
            // with 2 or 3 elements element 1 does. Any other count leaves it empty, so elements X
            // and Y give "Y\X", but a lone X with no prefix gives "\X".
            switch (numElements)
            {
                case 1:
                    groupDomain = aPN.Retrieve(9);
                    break;

                case 2:
                case 3:
                    groupDomain = aPN.GetElement(1);
                    break;
            }

            name = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", groupDomain, computerName);
        }
    }
}
