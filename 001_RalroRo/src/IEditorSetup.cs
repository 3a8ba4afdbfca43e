/*
 * Editor-time wiring: fills serialized references (for example through HierarchyResolver).
 */

// ReSharper disable once CheckNamespace
public interface IEditorSetup
{
    void EditorSetup();
}
