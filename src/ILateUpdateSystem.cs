/*
 * Reports a Type and runs against one object, like the other system contracts.
 */
using System;

namespace ETHotfix
{
    public interface ILateUpdateSystem
    {
        Type Type();
        void Run(object o);
    }
}
