//방향 (MazeRunnerController의 offset, MazeManager의 link 순서)
public enum enumDir
{
    UP, RIGHT, DOWN, LEFT
}
