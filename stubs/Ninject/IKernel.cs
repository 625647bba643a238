// A stand-in for Ninject's IKernel (the Ninject library is not served here): only the members
// that the wizard's MainWindow (Draravo) calls.
using System;

namespace Ninject
{
	public interface IKernel
	{
		/// <summary>
		/// Starts a binding of the service type; finish it with To.
		/// </summary>
		IBindingToSyntax<T> Bind<T>();

		/// <summary>
		/// Builds the type bound to T, resolving its constructor's parameters from the bindings.
		/// </summary>
		T Get<T>();

		object Get(Type service);
	}

	public interface IBindingToSyntax<T>
	{
		void To<TImplementation>() where TImplementation : T;

		void To(Type implementation);
	}
}
