/*
 * Contract that pairs a reported Type with a Run over an untyped object.
 */
using System;

namespace ETHotfix
{
    public interface IChangeSystem
    {
        Type Type();

        void Run(object o);
    }
}
