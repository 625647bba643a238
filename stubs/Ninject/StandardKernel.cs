// A stand-in for Ninject's StandardKernel (the Ninject library is not served here). Like Ninject:
// every Get builds a new object (transient scope); a concrete class may be asked for unbound; of
// the public constructors whose parameters can all be resolved, the one with the most parameters
// is used; a missing or doubled binding throws ActivationException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Ninject
{
	public class StandardKernel : IKernel
	{
		private readonly Dictionary<Type, List<Type>> bindings = new Dictionary<Type, List<Type>>();

		public IBindingToSyntax<T> Bind<T>()
		{
			return new BindingToSyntax<T>(this);
		}

		public T Get<T>()
		{
			return (T) Get(typeof(T));
		}

		public object Get(Type service)
		{
			var implementation = Implementation(service);
			if (implementation == null)
				throw new ActivationException("Error activating " + service.Name + ": no matching bindings are available, and the type is not self-bindable.");

			var constructor = implementation.GetConstructors()
				.Where(c => c.GetParameters().All(p => CanResolve(p.ParameterType)))
				.OrderByDescending(c => c.GetParameters().Length)
				.FirstOrDefault();
			if (constructor == null)
				throw new ActivationException("Error activating " + implementation.Name + ": no constructor whose parameters can all be resolved.");

			var arguments = constructor.GetParameters().Select(p => Get(p.ParameterType)).ToArray();
			try
			{
				return constructor.Invoke(arguments);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		private bool CanResolve(Type service)
		{
			return Implementation(service) != null;
		}

		private Type Implementation(Type service)
		{
			List<Type> bound;
			if (bindings.TryGetValue(service, out bound))
			{
				if (bound.Count > 1)
					throw new ActivationException("Error activating " + service.Name + ": more than one matching bindings are available.");
				return bound[0];
			}
			// Self-binding: an unbound concrete class (not a value type or string) is built as itself.
			if (service.IsClass && !service.IsAbstract && service != typeof(string))
				return service;
			return null;
		}

		private void AddBinding(Type service, Type implementation)
		{
			if (!bindings.ContainsKey(service))
				bindings[service] = new List<Type>();
			bindings[service].Add(implementation);
		}

		private class BindingToSyntax<T> : IBindingToSyntax<T>
		{
			private readonly StandardKernel kernel;

			public BindingToSyntax(StandardKernel kernel)
			{
				this.kernel = kernel;
			}

			public void To<TImplementation>() where TImplementation : T
			{
				kernel.AddBinding(typeof(T), typeof(TImplementation));
			}

			public void To(Type implementation)
			{
				kernel.AddBinding(typeof(T), implementation);
			}
		}
	}

	public class ActivationException : Exception
	{
		public ActivationException(string message) : base(message)
		{
		}
	}
}
