/*
 * Contract that reports a Type and runs on an untyped object.
 */
using System;

namespace ETHotfix
{
    public interface IStartSystem
    {
        Type Type();

        void Run(object o);
    }
}
