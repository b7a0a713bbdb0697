// Stands in for Android (Mono.Android): Android.Views.LayoutInflater, building views from the app's layout XML
// (Resources/layout/NAME.xml in the app folder). Android is a host that is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// Builds the views a layout names: short names are Android.Widget/Android.Views types, dotted names the
    /// project's own views (made with their (Context, IAttributeSet) or (Context) constructor).
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly string[] Packages = { "Android.Widget.", "Android.Views.", "Android.Webkit." };

        public LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var element = LoadLayout(resource);
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }
                AddChildren(element, root);
                return root;
            }
            var view = Create(element, root);
            if (view is ViewGroup group)
            {
                AddChildren(element, group);
            }
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        /// <summary>The root element of the layout file that a Resource.Layout id names.</summary>
        internal static XElement LoadLayout(int resource)
        {
            var name = ResourceIdManager.GetName(resource);
            var folder = Path.Combine(AndroidHost.AppFolder, "Resources", "layout");
            var file = name == null || !Directory.Exists(folder)
                ? null
                : Directory.GetFiles(folder, "*.xml").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
            if (file == null)
            {
                throw new Resources.NotFoundException("Resource ID #0x" + resource.ToString("x") + " (layout " + name + ")");
            }
            return XElement.Load(file);
        }

        private void AddChildren(XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "include":
                        var layout = AttributeSet.ResourceId((string)child.Attribute("layout"));
                        // An included layout whose root is merge throws InflateException here,
                        // because attachToRoot is false; Android adds that merge's children to the
                        // parent instead.
                        var included = Inflate(layout, parent, false);
                        // Only layout and android:id are read from the include tag; Android also
                        // lets its layout_width, layout_height and other layout_ attributes
                        // override those of the included root.
                        var id = AttributeSet.ResourceId(child.Attribute(XName.Get("id", AttributeSet.AndroidNamespace))?.Value);
                        if (id != 0)
                        {
                            included.Id = id;
                        }
                        parent.AddView(included);
                        break;
                    case "requestFocus":
                        // The tag is skipped here; on Android it makes the enclosing view request
                        // focus once inflated.
                        break;
                    default:
                        var view = Create(child, parent);
                        if (view is ViewGroup group)
                        {
                            AddChildren(child, group);
                        }
                        parent.AddView(view);
                        break;
                }
            }
        }

        private View Create(XElement element, ViewGroup parent)
        {
            var name = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
            var type = name.Contains('.')
                ? TypeFinder.Find(name)
                : Packages.Select(p => TypeFinder.Find(p + name)).FirstOrDefault(t => t != null);
            if (type == null || !typeof(View).IsAssignableFrom(type))
            {
                throw new InflateException("Binary XML file: Error inflating class " + name);
            }
            var attrs = new AttributeSet(element);
            View view;
            var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            if (withAttrs != null)
            {
                view = (View)Invoke(withAttrs, Context, attrs);
            }
            else
            {
                // Android inflates only through the (Context, IAttributeSet) constructor and fails
                // without it; this stub falls back to a (Context) constructor and applies the
                // attributes afterwards.
                var plain = type.GetConstructor(new[] { typeof(Context) })
                            ?? throw new InflateException("Binary XML file: Error inflating class " + name + " (no constructor)");
                view = (View)Invoke(plain, Context);
                view.ApplyAttributes(attrs);
            }
            var layoutParams = parent != null
                ? parent.GenerateLayoutParams(View.Size(attrs.Android("layout_width")), View.Size(attrs.Android("layout_height")))
                : new ViewGroup.MarginLayoutParams(View.Size(attrs.Android("layout_width")), View.Size(attrs.Android("layout_height")));
            layoutParams.Apply(attrs);
            view.LayoutParameters = layoutParams;
            return view;
        }

        private static object Invoke(ConstructorInfo constructor, params object[] arguments)
        {
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException e)
            {
                throw new InflateException("Binary XML file: Error inflating class " + constructor.DeclaringType?.FullName, e.InnerException);
            }
        }
    }

    public class InflateException : Exception
    {
        public InflateException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }
}
