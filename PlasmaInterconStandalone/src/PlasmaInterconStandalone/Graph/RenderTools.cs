using System;
using System.Collections.Generic;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// A cache of drawing tools (pens, clip geometries) keyed by the value they are made from. A
    /// factory is registered for each key type; asking for a key the first time makes the tool
    /// with that factory, and every later request with an equal key gets the same instance, so
    /// thousands of shapes and scale marks share a handful of pens.
    /// </summary>
    public class RenderTools
    {
        private readonly Dictionary<Type, Func<object, object>> factories = new Dictionary<Type, Func<object, object>>();
        private readonly Dictionary<object, object> tools = new Dictionary<object, object>();

        /// <summary>
        /// Registers the factory that makes a tool from a key of type <typeparamref name="TKey"/>.
        /// A later registration for the same key type replaces the earlier one.
        /// </summary>
        /// <param name="factory"> Makes the tool from its key. </param>
        public void RegisterTool<TKey, TTool>(Func<TKey, TTool> factory)
        {
            factories[typeof(TKey)] = key => factory((TKey)key);
        }

        /// <summary>
        /// Gets the tool for <paramref name="key"/>, making it with the factory registered for the
        /// key's type when no equal key has been asked for before.
        /// </summary>
        /// <typeparam name="T"> Type of the tool, e.g. <see cref="System.Windows.Media.Pen"/>. </typeparam>
        /// <param name="key"> Value the tool is made from, e.g. a Tuple of brush and thickness. </param>
        public T GetTool<T>(object key)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            if (!tools.TryGetValue(key, out object tool))
            {
                if (!factories.TryGetValue(key.GetType(), out Func<object, object> factory))
                {
                    throw new InvalidOperationException("No tool is registered for keys of type " + key.GetType() + ".");
                }

                tool = factory(key);
                tools[key] = tool;
            }

            return (T)tool;
        }
    }
}
