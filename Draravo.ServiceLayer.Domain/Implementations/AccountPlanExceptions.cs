/*
 * Defines the exceptions raised while building an account plan. AccountPlanConfigurationException
 * derives from AccountPlanException, so catching the base also catches configuration errors.
 */
using System;

namespace Draravo.ServiceLayer.Domain.Implementations
{
    public class AccountPlanConfigurationException : AccountPlanException
    {
        public AccountPlanConfigurationException(string message)
            : base(message)
        {
        }
    }

    public class AccountPlanException : Exception
    {
        public AccountPlanException(string message)
            : base(message)
        {
        }

    }
}
