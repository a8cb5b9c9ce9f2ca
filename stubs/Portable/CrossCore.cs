// Stand-in for MvvmCross 3's Cirrious.CrossCore (no registry serves it): the IoC container with
// constructor injection and lazy singletons, trace levels, value converters and plugin bootstrap,
// written from the project's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Cirrious.CrossCore.IoC;

namespace Cirrious.CrossCore
{
    public static class Mvx
    {
        public static T Resolve<T>() where T : class => (T)MvxSimpleIoCContainer.Instance.Resolve(typeof(T));

        public static bool CanResolve<T>() where T : class => MvxSimpleIoCContainer.Instance.CanResolve(typeof(T));

        public static void RegisterType<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => MvxSimpleIoCContainer.Instance.RegisterType(typeof(TInterface), typeof(TType));

        public static void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class
            => MvxSimpleIoCContainer.Instance.RegisterSingleton(typeof(TInterface), () => instance);

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => MvxSimpleIoCContainer.Instance.RegisterLazySingleton(typeof(TInterface), typeof(TType));

        public static object IocConstruct(Type type) => MvxSimpleIoCContainer.Instance.IoCConstruct(type);
    }
}

namespace Cirrious.CrossCore.IoC
{
    public class MvxSimpleIoCContainer
    {
        public static MvxSimpleIoCContainer Instance { get; private set; }

        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();

        /// <summary>Each setup starts with a new, empty container.</summary>
        public static MvxSimpleIoCContainer Initialize() => Instance = new MvxSimpleIoCContainer();

        public bool CanResolve(Type type)
        {
            lock (_resolvers) return _resolvers.ContainsKey(type);
        }

        /// <summary>
        /// A type with no registration throws InvalidOperationException in this stub, whereas
        /// MvvmCross throws its own MvxIoCResolveException.
        /// </summary>
        public object Resolve(Type type)
        {
            Func<object> resolver;
            lock (_resolvers)
                if (!_resolvers.TryGetValue(type, out resolver))
                    throw new InvalidOperationException("Failed to resolve type " + type.FullName);
            return resolver();
        }

        public void RegisterType(Type from, Type to)
        {
            lock (_resolvers) _resolvers[from] = () => IoCConstruct(to);
        }

        public void RegisterSingleton(Type from, Func<object> instance)
        {
            lock (_resolvers) _resolvers[from] = instance;
        }

        public void RegisterLazySingleton(Type from, Type to)
        {
            var lazy = new Lazy<object>(() => IoCConstruct(to));
            RegisterSingleton(from, () => lazy.Value);
        }

        /// <summary>Uses the constructor with the most parameters that can all be resolved.</summary>
        public object IoCConstruct(Type type)
        {
            foreach (var constructor in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public).OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = constructor.GetParameters();
                if (parameters.All(p => CanResolve(p.ParameterType)))
                    return constructor.Invoke(parameters.Select(p => Resolve(p.ParameterType)).ToArray());
            }
            throw new InvalidOperationException("No constructor of " + type.FullName + " can be resolved");
        }
    }

    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string suffix) => types.Where(t => t.Name.EndsWith(suffix, StringComparison.Ordinal));

        public static IEnumerable<KeyValuePair<Type, Type[]>> AsInterfaces(this IEnumerable<Type> types)
            => types.Select(t => new KeyValuePair<Type, Type[]>(t, t.GetInterfaces()));

        public static void RegisterAsLazySingleton(this IEnumerable<KeyValuePair<Type, Type[]>> pairs)
        {
            foreach (var pair in pairs)
            {
                // One lazy instance serves every interface of the type.
                var lazy = new Lazy<object>(() => MvxSimpleIoCContainer.Instance.IoCConstruct(pair.Key));
                foreach (var service in pair.Value)
                    MvxSimpleIoCContainer.Instance.RegisterSingleton(service, () => lazy.Value);
            }
        }
    }
}

namespace Cirrious.CrossCore.Platform
{
    public enum MvxTraceLevel { Diagnostic, Warning, Error }

    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string tag, Func<string> message);
        void Trace(MvxTraceLevel level, string tag, string message);
        void Trace(MvxTraceLevel level, string tag, string message, params object[] args);
    }
}

namespace Cirrious.CrossCore.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Convert((TFrom)value, targetType, parameter, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => ConvertBack((TTo)value, targetType, parameter, culture);
    }
}

namespace Cirrious.CrossCore.Plugins
{
    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }

    public interface IMvxBootstrapAction
    {
        void Run();
    }

    /// <summary>Setup finds these classes in the app assembly and runs them; each loads its plugin.</summary>
    public class MvxPluginBootstrapAction<TLoader> : IMvxBootstrapAction where TLoader : IMvxPluginLoader, new()
    {
        /// <summary>
        /// This stub builds a new loader on each run and calls EnsureLoaded on it directly, whereas
        /// MvvmCross hands the loader type to its plugin manager to load.
        /// </summary>
        public virtual void Run() => new TLoader().EnsureLoaded();
    }
}
