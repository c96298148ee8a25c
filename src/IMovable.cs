//всё, что едет по трассе и останавливается на финише
public interface IMovable {
    void Stop();
}
