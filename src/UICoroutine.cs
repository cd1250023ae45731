/*
 * Wraps an enumerator in a coroutine that can be stopped from outside: the constructor starts
 * itself on the given MonoBehaviour, and Unity then calls MoveNext until Stop sets the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class UICoroutine : IEnumerator
{
    // Properties

    public object Current => enumerator.Current;

    // Fields

    private bool stop;
    private IEnumerator enumerator;
    private MonoBehaviour behaviour;
    public readonly Coroutine coroutine;

    // Constructors

    public UICoroutine(MonoBehaviour behaviour, IEnumerator enumerator)
    {
        this.behaviour = behaviour;
        this.enumerator = enumerator;

        this.coroutine = this.behaviour
            .StartCoroutine(this);
    }

    // Methods

    public bool MoveNext()
    {
        // Checks stop first so the wrapped enumerator is not advanced after Stop, and the
        // coroutine ends at its next step.
        return !stop && enumerator.MoveNext();
    }

    public void Reset()
    {
        enumerator.Reset();
    }

    public void Stop()
    {
        stop = true;
    }
}
