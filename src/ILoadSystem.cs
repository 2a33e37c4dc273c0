/*
 * Reports a Type and runs against one untyped object.
 */
using System;

namespace ETHotfix
{
    public interface ILoadSystem
    {
        Type Type();

        void Run(object o);
    }
}
