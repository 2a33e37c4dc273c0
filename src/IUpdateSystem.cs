/*
 * Reports a Type and runs on an untyped object, like the other system contracts.
 */
using System;

namespace ETHotfix
{
    public interface IUpdateSystem
    {
        Type Type();
        void Run(object o);
    }
}
