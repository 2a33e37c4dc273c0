/*
 * Reports a Type and exposes Run over an untyped object argument.
 */
using System;

namespace ETHotfix
{
    public interface IDestroySystem
    {
        Type Type();

        void Run(object o);
    }
}
