/*
 * The base class for typed views over a PropertyBag returned by the server. CreateInstace builds
 * the subclass through its parameterless constructor and attaches the bag, and it returns null
 * instead of a wrapper when the bag is null.
 */
namespace Com.Lorverex.AppFabric.Extensions.Client
{
    using Microsoft.Web.Management.Server;

    abstract class ResultObjectWrapper
    {
        public PropertyBag PropertyBag { get; private set; }

        public static ResultObject CreateInstace<ResultObject>(PropertyBag propertyBag) where ResultObject : ResultObjectWrapper, new()
        {
            if (propertyBag == null)
            {
                return null;
            }

            ResultObject result = new ResultObject();
            result.PropertyBag = propertyBag;
            return result;
        }
    }
}
