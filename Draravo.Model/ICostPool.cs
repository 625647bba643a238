/*
 * A cost pool with code and name, sortable and matchable by string id.
 */
using System;

namespace Draravo.Model
{
    public interface ICostPool : IComparable<ICostPool>, IAmMatchable
    {        
        string Code { get; }
        string Name { get; }
    }
}
