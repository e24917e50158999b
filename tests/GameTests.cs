/*
 * Tests the game end to end through Game.Load and Game.Run, with frame counts that assume the 60
 * frames per second checked by the last test. Covers scoring and coin removal, obstacle spawning
 * and movement, the phase and scale changes after each twenty coins, the click shrink from phase
 * 3, the restart on a pipe and the camera follow.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

// Each test builds the scene through the start; one class, so none run in parallel.
public class GameTests
{
    public GameTests()
    {
        // The rate is static and outlives the previous test's scene, so it is reset before Load
        // builds a fresh scene and runs its first frame.
        Application.targetFrameRate = -1;
        Load();
    }

    static Escenario[] Obstacles => Component.FindObjectsOfType<Escenario>();
    static Transform Bird => Game.Player.transform;

    /// <summary>
    /// 61 frames at 60 fps is just over one second, long enough for the phase change that twenty
    /// coins bring.
    /// </summary>
    static void TwentyCoinsAndASecond()
    {
        for (int i = 0; i < 20; i++) Run("coin");
        Run("61");
    }

    [Fact]
    public void Space_makes_the_player_rise()
    {
        float y = Bird.position.y;
        Run("space");
        Assert.True(Bird.position.y > y);
    }

    [Fact]
    public void A_coin_raises_the_score_and_goes_away()
    {
        Run("coin");
        Assert.Equal("1", Score.text);
        Assert.Null(GameObject.FindWithTag("Coin"));
        // This trigger comes from an untagged collider, so the score must stay at 1.
        Game.Player.SendMessage("OnTriggerEnter2D", new GameObject().AddComponent<CircleCollider2D>());
        Run("1");
        Assert.Equal("1", Score.text);
    }

    [Fact]
    public void After_a_coin_the_next_obstacle_comes_1_6_s_later()
    {
        Assert.Single(Obstacles);
        // At 60 fps, 1.6 s lies between 95 frames (1.58 s) and 97 frames (1.62 s).
        Run("coin 95");
        Assert.Single(Obstacles);
        Run("2");
        Assert.Equal(2, Obstacles.Length);
    }

    [Fact]
    public void Twenty_coins_raise_the_phase_a_second_later()
    {
        for (int i = 0; i < 20; i++) Run("coin");
        // 30 frames and then 31 more make 61 frames, so the phase is still 1 at half a second and
        // 2 just after one second.
        Run("30");
        Assert.Equal(1, Game.Controller.GetFase());
        Run("31");
        Assert.Equal(2, Game.Controller.GetFase());
        Assert.Equal(2, Bird.localScale.x);
        // The first coin's obstacle comes now, from list 1, whose obstacles move by 0.1.
        Run("20");
        var newest = Obstacles.Last().transform;
        float x = newest.position.x;
        Run("1");
        Assert.Equal(x - 0.1f, newest.position.x, 4);
        TwentyCoinsAndASecond();
        Assert.Equal(3, Game.Controller.GetFase());
        Assert.Equal(8, Bird.localScale.x);
        Run("20");
        newest = Obstacles.Last().transform;
        Run("200");
        x = newest.position.x;
        Run("1");
        Assert.True(x - newest.position.x > 0.2f);
    }

    [Fact]
    public void From_phase_3_a_click_shrinks_the_player_for_2_s()
    {
        Run("120");
        Run("click");
        Assert.Equal(8, Bird.localScale.x);
        TwentyCoinsAndASecond();
        TwentyCoinsAndASecond();
        // 118 frames is about 1.97 s, so the player is still small here; 5 more frames pass 2 s.
        Run("click 118");
        Assert.Equal(2, Bird.localScale.x);
        Run("5");
        Assert.Equal(8, Bird.localScale.x);
    }

    [Fact]
    public void A_pipe_restarts_the_scene()
    {
        TwentyCoinsAndASecond();
        // A collision with an untagged object leaves the score at 20; only the tagged Pipe sent by
        // the pipe word restarts the scene.
        Game.Player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = new GameObject() });
        Run("1");
        Assert.Equal("20", Score.text);
        Run("pipe");
        Assert.Equal("0", Score.text);
        Assert.Equal(1, Game.Controller.GetFase());
    }

    [Fact]
    public void Obstacles_move_left_by_their_speed_and_go_after_12_s()
    {
        var obstacle = Obstacles.Single().transform;
        Run("1");
        // The obstacle starts at the controller's x of 10 and moves 0.05 each frame; 700 frames is
        // about 11.7 s, and 25 more pass 12 s.
        Assert.Equal(10 - 0.05f, obstacle.position.x, 4);
        Run("700");
        Assert.Single(Obstacles);
        Run("25");
        Assert.Empty(Obstacles);
    }

    [Fact]
    public void The_camera_follows_the_player()
    {
        Run("30 space");
        var player = Bird.position;
        Assert.Equal(new Vector3(player.x, player.y, -10), Camera.position);
    }

    [Fact]
    public void The_frame_rate_is_capped_at_60() => Assert.Equal(60, Application.targetFrameRate);
}
